/*
 * Posts an XML string as UTF-8 to a URL and returns the reply body, with &lt; and &gt; unescaped.
 * A WebException becomes a returned text starting with "MIMETOError : " that holds the message,
 * the stack trace and any error reply body. Other exceptions pass to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace DorriRix
{
    public class MimetoWebClient : IMimetoWebClient
    {
        private const string CONTENT_TYPE_XML = "text/xml; encoding='utf-8'";
        private const string HTTP_POST = "POST";

        public string MimetoGetAddWebMethod(string url, string entityXmlData)
        {
            try
            {
                // These ServicePointManager settings are process-wide, so they also apply to every
                // later request in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;

                var webRequest = (HttpWebRequest)WebRequest.Create(url);

                // ContentLength must be the byte count, not the character count: "é" is one
                // character but two UTF-8 bytes.
                byte[] byteData = new UTF8Encoding().GetBytes(entityXmlData);

                webRequest.ContentType = CONTENT_TYPE_XML;
                webRequest.ContentLength = byteData.Length;
                webRequest.Method = HTTP_POST;

                // The body must be written and the stream closed before GetResponse waits for the
                // reply.
                Stream requestStream = webRequest.GetRequestStream();
                requestStream.Write(byteData, 0, byteData.Length);
                requestStream.Close();

                // A non-success status code throws WebException here, and the catch turns it into
                // the error text.
                var webResponse = (HttpWebResponse)webRequest.GetResponse();
                Console.WriteLine(webResponse.StatusDescription);

                using (Stream stream = webResponse.GetResponseStream())
                {
                    StreamReader sr = new StreamReader(stream);
                    string returnString = sr.ReadToEnd();
                    Console.WriteLine(returnString);
                    sr.Close();
                    stream.Close();
                    webResponse.Close();
                    Console.WriteLine();
                    // A literal "null" body or an empty body becomes empty; otherwise only &lt;
                    // and &gt; are unescaped, and other entities such as &amp; stay as they are.
                    return returnString == "null" || returnString == "" ? "" : returnString.Replace("&lt;", "<").Replace("&gt;", ">");
                }
            }
            catch (WebException ex)
            {
                var response = ex.Response;
                // With no response, such as after a failed connection, there is no body to read.
                if (response == null)
                {
                    return "MIMETOError : " + ex.Response + ":" + ex.Message + "\n" + ex.StackTrace;
                }

                string responseText;
                using (var stream = response.GetResponseStream())
                {
                    responseText = new StreamReader(stream).ReadToEnd();
                }

                return "MIMETOError : " + ex.Response + ":" + ex.Message + "\n" + ex.StackTrace + "\n" + responseText;
            }
        }
        /// <summary>
        /// Accepts the server certificate only when the platform reports no name, chain or
        /// availability errors.
        /// </summary>
        private static bool CertificateValidationCallBack(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
