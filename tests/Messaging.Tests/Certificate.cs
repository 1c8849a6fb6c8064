using System;
using System.Diagnostics;
using System.IO;

namespace ProVision.Tests
{
	// Makes (makecert) the self-signed certificate file and its key (.pvk beside it) that Mono's HttpListener
	// serves HTTPS with. Mono's TLS fails the handshake with a key one of whose numbers begins with a zero byte
	// (one key in some tens), so such a key is made again.
	public static class Certificate
	{
		public static void Make(string cer, string subject)
		{
			string pvk = Path.ChangeExtension(cer, ".pvk");
			do
			{
				// makecert keeps a key file that is already there
				File.Delete(pvk);
				Run("makecert", string.Format("-r -n \"{0}\" -sv \"{1}\" \"{2}\"", subject, pvk, cer));
			}
			while (LeadingZero(File.ReadAllBytes(pvk)));
		}

		public static void Run(string tool, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process process = Process.Start(info))
			{
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
			}
		}

		// The key's numbers (modulus, P, Q, DP, DQ, InverseQ, D) stand little-endian after the 44 bytes of
		// the file's and the key blob's headers; the bit length is at 36.
		private static bool LeadingZero(byte[] key)
		{
			int size = BitConverter.ToInt32(key, 36) / 8;
			int end = 44;
			foreach (int length in new[] { size, size / 2, size / 2, size / 2, size / 2, size / 2, size })
			{
				end += length;
				if (key[end - 1] == 0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
