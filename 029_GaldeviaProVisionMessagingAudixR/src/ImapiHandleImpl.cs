/*
 * Implements ImapiHandle by passing each call straight to one IMAPIWRAPPERLib wrapper object
 * created with this instance, so the wrapper's return values and last error come back unchanged.
 */
using IMAPIWRAPPERLib;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
	public class ImapiHandleImpl : ImapiHandle
	{
		public ImapiHandleImpl()
		{ }

		public bool GetMsgHeaders(string extension, IMAPI_MAILBOX_TYPE msgType, bool firstMsg,
			EnumMsgHeader enumHeader)
		{
			return m_imapi.GetMsgHeaders(extension, msgType, firstMsg, enumHeader);
		}

		public bool Open(string systemId, string trustedServer, string service, string passwd,
			string externalPasswd)
		{
			return m_imapi.Open(systemId, trustedServer, service, passwd, externalPasswd);
		}

		public void Close()
		{
			m_imapi.Close();
		}

		public string GetLastError()
		{
			return m_imapi.GetLastError();
		}

		public bool GetMsgComponent(string extension, IMAPI_MESSAGE_TYPE msgType, MsgHeaderData headerData)
		{
			return m_imapi.GetMsgComponent(extension, msgType, headerData);
		}

		public bool GetGreetingMap(string extension, GreetingMapData gMapData)
		{
			return m_imapi.GetGreetingMap(extension, gMapData);
		}

		public bool GetGreetingMsg(string extension, int greetingNum, string filePath)
		{
			return m_imapi.GetGreetingMsg(extension, greetingNum, filePath);
		}

		public bool GetRecordName(string extension, string filePath)
		{
			return m_imapi.GetRecordName(extension, filePath);
		}

		/// <summary>
		/// The out values are set to zero first because the wrapper takes them by ref, and they
		/// keep those zeros if the wrapper leaves them untouched.
		/// </summary>
		public bool GetSubscriberInfor(string m_ext, out short subPerm, out short switchLoc)
		{
			subPerm = 0;
			switchLoc = 0;
			return m_imapi.GetSubscriberInfo(m_ext, ref subPerm, ref switchLoc);
		}

		public bool IsGreetingPresent(string extension, int greetingNum)
		{
			return m_imapi.IsGreetingPresent(extension, greetingNum);
		}

		/// <summary>
		/// Every method on this instance uses the same wrapper object, so GetLastError reports on
		/// the call made just before it.
		/// </summary>
		private ImapiWrapperIF m_imapi = new ImapiWrapperIFClass();
	}
}
