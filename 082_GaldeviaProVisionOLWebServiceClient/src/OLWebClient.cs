using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galdevia.ProVision.OLWebServiceClient
{
    /// <summary>
    /// Client of the Officelinx web API (HTTPS, JSON, a JWT per session). Each call returns the
    /// reply as text: JSON replies become XML under a "root" element, failures become a text that
    /// starts "IXMError" (with the server's status, e.g. "(401) Unauthorized", and its reply);
    /// callers never see an exception from a WebException.
    /// </summary>
    public class OLWebClient
    {
        private const string CONTENT_TYPE_JSON = "application/json; charset=utf-8";
        private const string ERROR = "IXMError : ";

        /// <summary>
        /// Logs in; returns the session's JWT (the "token" of the reply) or the error text.
        /// </summary>
        public string LoginWebMethod(string url, string userName, string password)
        {
            JObject login = new JObject(new JProperty("UserName", userName), new JProperty("Password", password));
            string reply = Send("POST", url, null, login.ToString(Newtonsoft.Json.Formatting.None));
            if (reply.Contains("IXMError"))
            {
                return reply;
            }
            try
            {
                return (string)JObject.Parse(reply)["token"];
            }
            catch (JsonException e)
            {
                return ERROR + "no token in the login reply: " + e.Message;
            }
        }

        public void LogoutWebMethod(string url, string jwt)
        {
            Send("POST", url, jwt, string.Empty);
        }

        /// <summary>
        /// Reads url (with the query text appended) as XML.
        /// </summary>
        public string LookupWebMethod(string url, string jwt, string query)
        {
            return ToXml(Send("GET", url + query, jwt, null));
        }

        /// <summary>
        /// Writes a record: the body is JSON, or XML that is sent as JSON.
        /// </summary>
        public string UpdateWebMethod(string url, string jwt, string body)
        {
            if (body.TrimStart().StartsWith("<"))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(body);
                body = JsonConvert.SerializeXmlNode(doc.DocumentElement);
            }
            return ToXml(Send("PUT", url, jwt, body));
        }

        public string MigrateWebMethod(string url, string jwt, string json)
        {
            return ToXml(Send("POST", url, jwt, json));
        }

        private static string ToXml(string reply)
        {
            if (reply.StartsWith(ERROR) || !reply.TrimStart().StartsWith("{"))
            {
                return reply;
            }
            return JsonConvert.DeserializeXmlNode(reply, "root").OuterXml;
        }

        private static string Send(string method, string url, string jwt, string body)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Accept = "application/json";
                if (!string.IsNullOrEmpty(jwt))
                {
                    request.Headers[HttpRequestHeader.Authorization] = "Bearer " + jwt;
                }
                if (body != null)
                {
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    request.ContentType = CONTENT_TYPE_JSON;
                    request.ContentLength = data.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                using (WebResponse response = request.GetResponse())
                {
                    return new StreamReader(response.GetResponseStream()).ReadToEnd();
                }
            }
            catch (WebException e)
            {
                string text = string.Empty;
                if (e.Response != null)
                {
                    using (Stream stream = e.Response.GetResponseStream())
                    {
                        text = new StreamReader(stream).ReadToEnd();
                    }
                }
                return ERROR + e.Message + "\n" + ToXml(text);
            }
        }

        private static bool CertificateValidationCallBack(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
