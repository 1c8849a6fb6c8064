// Stand-in for the ProVision licence library (COM, PVNValidation). No licence can be had here, so it always
// refuses: Valid is false and no feature is licensed. No key, setting or date makes it pass.
using System.Runtime.InteropServices;

namespace PVNValidation
{
	[ComImport, Guid("5B1D5A7E-3C1F-4C5B-9A0E-2F6E7C8D9A10"), CoClass(typeof(LicenseClass))]
	public interface License
	{
		bool Valid { get; }
		bool IsLicensed(string feature);
		void Log(string feature, string version);
		string KeyName { get; }
		string KeyString { get; }
		string Details { get; }
	}

	public interface ILicense : License
	{
	}

	public class LicenseClass : ILicense
	{
		public bool Valid
		{
			get { return false; }
		}

		public bool IsLicensed(string feature)
		{
			return false;
		}

		public void Log(string feature, string version)
		{
		}

		public string KeyName
		{
			get { return string.Empty; }
		}

		public string KeyString
		{
			get { return string.Empty; }
		}

		public string Details
		{
			get { return "No licence"; }
		}
	}
}
