using System;
using System.Text;
using System.IO;
using System.Security;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Galdevia.ProVision.Interop.WebServiceClient
{
    public interface IWebClient
    {
        string GetWebMethod(string url, string username, string password, string entityType, string entityXmlData);
    }

    public class WebClient : IWebClient
    {
        private const string CONTENT_TYPE_XML = "text/xml; encoding='utf-8'";
        private const string HTTP_POST = "POST";
        private const string HTTP_HEADER_AUTH = "Authorization";
        private const string PARAM_ENTITY_TYPE = "getUsersByDomain";

        /// <summary>
        /// Returns the response body on 200 OK and null for any other status that does not throw. A
        /// WebException is returned as text rather than rethrown, so callers get success and
        /// failure in the same string. Other exceptions, such as a null url or entityXmlData,
        /// propagate.
        /// </summary>
        public string GetWebMethod(string url, string username, string password, string entityType, string entityXmlData)
        {
            try
            {
                //Allow the web client to accept self signed certificates
                ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;
                HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(url);       //Create HTTP WebRequest

                // Create byte array copy of data being sent in request stream
                Byte[] byteEntityData = System.Text.Encoding.UTF8.GetBytes(entityXmlData);

                HttpWebResponse httpWResp;

                if (httpWReq != null)
                {
                    //Convert the username and password into base64.
                    string authInfo = username + ":" + password;
                    // For example, "user:pass" becomes "dXNlcjpwYXNz".
                    authInfo = Convert.ToBase64String(Encoding.ASCII.GetBytes(authInfo));
                    //Basic authentication header uses "Basic " plus base64 encoding of username:password
                    httpWReq.Headers[HttpRequestHeader.Authorization] = "Basic " + authInfo;
                }

                httpWReq.ContentType = CONTENT_TYPE_XML;    //XML content type
                // This must be the UTF-8 byte count, not the string length: "é" is one char but
                // two bytes. It has to be set before GetRequestStream.
                httpWReq.ContentLength = byteEntityData.Length;        //Content length of request
                httpWReq.Method = HTTP_POST;                                //Request method 
                //Add any additional header or authentication params here
                httpWReq.Headers.Add("SOAPAction", "https");
                // entityType travels as the value of the header named by PARAM_ENTITY_TYPE, not in
                // the body.
                httpWReq.Headers.Add(PARAM_ENTITY_TYPE, entityType);

                //Get request stream for sending XML data
                Stream reqStream = httpWReq.GetRequestStream();
                //Write created bytecode to request stream
                reqStream.Write(byteEntityData, 0, byteEntityData.Length);
                //Close request stream
                reqStream.Close();
                //Get HTTPWebResponse
                using (httpWResp = (HttpWebResponse)httpWReq.GetResponse())
                {
                    if (httpWResp.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader reader = new StreamReader(httpWResp.GetResponseStream()))
                        {
                            //Get response text to return
                            string responseData = reader.ReadToEnd();
                            return responseData;
                        }
                    }
                    else
                        return null;
                }
            }
            catch (WebException we)
            {
                WebResponse response = we.Response;
                if (response == null)
                {
                    // Response is null here, so the text starts with ":".
                    return we.Response + ":" + we.Message + "\n" + we.StackTrace;
                }
                else
                {
                    string responseServerString;
                    // Error statuses still carry a body, and it is appended so the server's own
                    // message reaches the caller.
                    using (Stream responseServerStream = response.GetResponseStream())
                    {
                        responseServerString = new StreamReader(responseServerStream).ReadToEnd();
                    }
                    return we.Response + ":" + we.Message + "\n" + we.StackTrace + "\n" + responseServerString;
                }
            }
        }


        private static bool CertificateValidationCallBack(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return true;

        }
    }
}
