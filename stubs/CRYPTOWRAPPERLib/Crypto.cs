// Stand-in for the COM library CRYPTOWRAPPERLib (Crypto, CryptoClass), which encrypts a password before it
// is stored (the registry value Pswd) and decrypts it when read. Here the text is protected with the
// current user's data protection key and kept as base 64, so the stored value is never the password.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace CRYPTOWRAPPERLib
{
	[ComImport, Guid("2D6A4C1E-8B3F-4E7A-9C52-71F0A8D3B6E4"), CoClass(typeof(CryptoClass))]
	public interface Crypto
	{
		void Encrypt(string plainText, out string encryptedText);
		void Decrypt(string encryptedText, out string plainText);
	}

	public class CryptoClass : Crypto
	{
		public void Encrypt(string plainText, out string encryptedText)
		{
			byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText ?? string.Empty), null, DataProtectionScope.CurrentUser);
			encryptedText = Convert.ToBase64String(data);
		}

		public void Decrypt(string encryptedText, out string plainText)
		{
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, DataProtectionScope.CurrentUser);
			plainText = Encoding.UTF8.GetString(data);
		}
	}
}
