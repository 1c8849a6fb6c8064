/*
 * Declares the mailbox calls the reader makes through the IMAPI wrapper: session open and close,
 * plus per-extension header, component, greeting and subscriber queries. The bool calls return
 * false on failure, and GetLastError gives the details.
 */
using IMAPIWRAPPERLib;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
    public interface ImapiHandle
    {
        bool GetMsgHeaders(string extension, IMAPI_MAILBOX_TYPE msgType, bool firstMsg, EnumMsgHeader enumHeader);
        bool Open(string systemId, string trustedServer, string service, string passwd, string externalPasswd);
        void Close();
        string GetLastError();
        /// <summary>
        /// Message sets LocalStoragePath in the header data before this call.
        /// </summary>
        bool GetMsgComponent(string extension, IMAPI_MESSAGE_TYPE msgType, MsgHeaderData headerData);
        bool GetGreetingMap(string extension, GreetingMapData gMapData);
        bool GetGreetingMsg(string extension, int greetingNum, string filePath);
        bool GetRecordName(string extension, string filePath);
        bool GetSubscriberInfor(string m_ext, out short subPerm, out short switchLoc);
        bool IsGreetingPresent(string extension, int greetingNum);
    }
}
