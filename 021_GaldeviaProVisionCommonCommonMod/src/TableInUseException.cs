using System;

namespace Galdevia.ProVision.Common.CommonModel
{
	/// <summary>
	/// TableInUseException is used when the table cannot be accessed.
	/// </summary>
	public class TableInUseException : Exception
	{
		private string m_message;

		public TableInUseException(string tableName)
		{
			// A null name becomes "specified", so the message reads "The specified form cannot be
			// accessed!".
			tableName = (tableName == null ? "specified" : tableName.Trim());
			m_message = String.Format("The {0} form cannot be accessed! Please make sure that it is not open in ProVision!", tableName);
		}

		public override string Message
		{
			get {return m_message;}
		}
	}
}
