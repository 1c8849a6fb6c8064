// Stand-in for the COM library AUDIOCONVERTER (AudioFormatConverter, AudioFormatConverterClass), which
// converts a recorded message or greeting (a wav file) to a telephony codec. Here Debian's sox does the
// conversion: G.711 mu-law or A-law in a wav file or raw (no header), or GSM 6.10 in a wav file. The
// output has the given sample rate and channels; a failure raises a COMException with sox's message.
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace AUDIOCONVERTER
{
	[ComImport, Guid("7C3E9A15-2B4D-4F61-8E07-D5A1B9C42F38"), CoClass(typeof(AudioFormatConverterClass))]
	public interface AudioFormatConverter
	{
		void ConvertToMuLaw(string source, int sampleRate, int bitsPerSample, int channels, string target);
		void ConvertToRawMuLaw(string source, int sampleRate, int bitsPerSample, int channels, string target);
		void ConvertToALaw(string source, int sampleRate, int bitsPerSample, int channels, string target);
		void ConvertToRawALaw(string source, int sampleRate, int bitsPerSample, int channels, string target);
		void ConvertToGSM610(string source, int sampleRate, int bitsPerSample, int channels, string target);
	}

	public class AudioFormatConverterClass : AudioFormatConverter
	{
		public void ConvertToMuLaw(string source, int sampleRate, int bitsPerSample, int channels, string target)
		{
			Sox(source, sampleRate, channels, "wav", "mu-law", target);
		}

		public void ConvertToRawMuLaw(string source, int sampleRate, int bitsPerSample, int channels, string target)
		{
			Sox(source, sampleRate, channels, "raw", "mu-law", target);
		}

		public void ConvertToALaw(string source, int sampleRate, int bitsPerSample, int channels, string target)
		{
			Sox(source, sampleRate, channels, "wav", "a-law", target);
		}

		public void ConvertToRawALaw(string source, int sampleRate, int bitsPerSample, int channels, string target)
		{
			Sox(source, sampleRate, channels, "raw", "a-law", target);
		}

		public void ConvertToGSM610(string source, int sampleRate, int bitsPerSample, int channels, string target)
		{
			Sox(source, sampleRate, channels, "wav", "gsm-full-rate", target);
		}

		private static void Sox(string source, int sampleRate, int channels, string type, string encoding, string target)
		{
			ProcessStartInfo info = new ProcessStartInfo("sox", string.Format("\"{0}\" -t {1} -e {2} -r {3} -c {4} \"{5}\"",
				source, type, encoding, sampleRate, channels, target));
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process sox = Process.Start(info))
			{
				string error = sox.StandardError.ReadToEnd();
				sox.WaitForExit();
				if (sox.ExitCode != 0)
				{
					throw new COMException("Audio conversion of " + source + " failed: " + error);
				}
			}
		}
	}
}
