/*
 * Checks MimetoGetAddWebMethod against a one-request HttpListener on a free loopback port. The
 * server wraps the posted body in escaped tags, and the client's result must come back unescaped.
 * With no listener on the port, the result must carry the error prefix.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DorriRix;
using Xunit;

namespace Libraries.Tests
{
	public class MimetoWebClientTests
	{
		/// <summary>
		/// Binding port 0 lets the OS pick an unused loopback port, which is read back and
		/// released; it stays free only until something else takes it.
		/// </summary>
		internal static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		// The XML is posted; the reply comes back with &lt; and &gt; unescaped.
		[Fact]
		public void PostsXmlAndReturnsReply()
		{
			string url = "http://127.0.0.1:" + FreePort() + "/mimeto/";
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			try
			{
				// GetContext blocks until the request arrives, so the server runs on a pool thread
				// while this thread makes the call.
				Task server = Task.Run(() =>
				{
					HttpListenerContext context = listener.GetContext();
					string posted = new StreamReader(context.Request.InputStream).ReadToEnd();
					byte[] reply = Encoding.UTF8.GetBytes("&lt;reply&gt;" + posted + "&lt;/reply&gt;");
					context.Response.OutputStream.Write(reply, 0, reply.Length);
					context.Response.Close();
				});

				string result = new MimetoWebClient().MimetoGetAddWebMethod(url, "<user>Anne</user>");

				Assert.Equal("<reply><user>Anne</user></reply>", result);
				// Waiting on the task lets an exception thrown in the handler surface; the finally
				// closes the listener in every case.
				server.Wait();
			}
			finally
			{
				listener.Close();
			}
		}

		[Fact]
		public void ReturnsErrorTextWhenNothingListens()
		{
			// The released port has no listener, so the connection is refused and the client
			// returns error text instead of throwing.
			string result = new MimetoWebClient().MimetoGetAddWebMethod("http://127.0.0.1:" + FreePort() + "/mimeto/", "<user/>");

			Assert.StartsWith("MIMETOError : ", result);
		}
	}
}
