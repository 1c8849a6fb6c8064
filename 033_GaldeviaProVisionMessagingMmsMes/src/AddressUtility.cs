using System;
using System.Linq;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	/// <summary>
	/// Helpers for mail handles of the form "CN" &lt;user@domain&gt; and for plain user@domain
	/// addresses.
	/// </summary>
	public class AddressUtility
	{
		public const string MMS_LOCAL_MAIL_USER_FORMAT = "<{0}@{1}>";
		public const string MMS_CONFIG_MAILBOX_FORMAT = "{0}@{1}";
        public const string NON_MAIL_USER = "non-mail-user";

        /// <summary>
        /// Marks the start of the address part in a handle such as "Sales" &lt;1000@host&gt;.
        /// </summary>
        public const char HANDLE_SEPARATOR = '<';

        //Handle for the sender cannot be <@machine>. 
		public const string MMS_NON_MAIL_USER_HANDLE_FORMAT = "\"{0}\" <" + NON_MAIL_USER + "@{1}>";
		public const string UNKNOWN_CALLER = "unknown caller";


        /// <summary>
        /// Extracts the domain component of the mail address
        /// </summary>
        /// <param name="mailAddress"></param>
        /// <returns></returns>
        public static string GetDomainComponentOfMailAddress(string mailAddress)
        {
			// Splits at the first '@' and returns null when there is none. "a@b@c" gives "b@c".
			int indexOfSeperator = mailAddress.IndexOf("@");
            if (indexOfSeperator >= 0)
            {
                indexOfSeperator++;
                return mailAddress.Substring(indexOfSeperator, mailAddress.Length - indexOfSeperator);
            }

            return null;
        }

        /// <summary>
        /// Extracts the user component of the mail address
        /// </summary>
        /// <param name="mailAddress"></param>
        /// <returns></returns>
        public static string GetUserComponentOfMailAddress(string mailAddress)
        {
            // "a@b" gives "a". An address that starts with '@' gives an empty string.
            int indexOfSeperator = mailAddress.IndexOf("@");
            if (indexOfSeperator >= 0)
            {
                return mailAddress.Substring(0, indexOfSeperator);
            }

            return null;
        }

		/// <summary>
		/// Removes the CN from the mail handle element
		/// </summary>
		/// <param name="handle"></param>
		/// <returns></returns>
		public static string TrimCN(string handle)
		{
            
			// It's not there, do nothing
			int index = handle.IndexOf(HANDLE_SEPARATOR);
			if (index == -1)
				return handle;

			// Move past <
			index++;
			// Drops the last character as the closing '>': "Sales" <1000@host> gives 1000@host. A
			// '<' as the last character makes Substring throw.
			return handle.Substring(index, handle.Length - index - 1);
		}

		/// <summary>
		/// Gets the CN from the mail handle element
		/// </summary>
		/// <param name="handle"></param>
		/// <returns></returns>
		public static string GetCN(string handle)
		{
			// It's not there, do nothing
			int index = handle.IndexOf(HANDLE_SEPARATOR);
			if (index == -1)
				return null;

			// Takes the text before '<' with quotes removed: "Sales" <1000@host> gives Sales.
			return handle.Substring(0, index).Replace("\"", string.Empty).Trim();
		}
	}
}
