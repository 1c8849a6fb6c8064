using System.IO;
using System.Text;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Libraries.Tests
{
	public class WebClientTests
	{
		// The XML is posted with Basic authentication and the entity type header; the reply body comes back.
		[Fact]
		public void PostsXmlWithCredentialsAndReturnsReply()
		{
			string seen;
			string result = Post("<users/>", out seen);

			Assert.Equal("<ok/>", result);
			Assert.Equal("Basic YWRtaW46c2VjcmV0|example.com|<users/>", seen);
		}

		// A name with an accent reaches the server as sent (UTF-8, as the content type says).
		[Fact]
		public void PostsNonAsciiXmlAsUtf8()
		{
			string seen;
			Post("<user name=\"Jos\u00e9\"/>", out seen);

			Assert.Equal("Basic YWRtaW46c2VjcmV0|example.com|<user name=\"Jos\u00e9\"/>", seen);
		}

		// Posts the XML through WebClient to a local server that replies <ok/>; seen is what the server read
		// (Authorization|getUsersByDomain|body).
		static string Post(string xml, out string seen)
		{
			string url = "http://127.0.0.1:" + MimetoWebClientTests.FreePort() + "/users/";
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			try
			{
				Task<string> server = Task.Run(() =>
				{
					HttpListenerContext context = listener.GetContext();
					string posted = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					string read = context.Request.Headers["Authorization"] + "|" + context.Request.Headers["getUsersByDomain"] + "|" + posted;
					byte[] reply = Encoding.UTF8.GetBytes("<ok/>");
					context.Response.OutputStream.Write(reply, 0, reply.Length);
					context.Response.Close();
					return read;
				});

				string result = new Galdevia.ProVision.Interop.WebServiceClient.WebClient().GetWebMethod(url, "admin", "secret", "example.com", xml);
				seen = server.Result;
				return result;
			}
			finally
			{
				listener.Close();
			}
		}
	}
}
