using System.Collections.Generic;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.MMT.MMTData;

using MMSIMAPCOM;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Defines the systemset-to-system interface required by MM to CMS operations.
    /// </summary>
    /// <remarks>MmsMessaging/CommsInterface.cs</remarks>
    public interface CommsInterface
    {

        //
        // Interface properties
        //

        /// <summary>
        /// Gets the MM details.
        /// </summary>
        /// <value>The MM details.</value>
        MmsDetails MMDetails { get; }

        /// <summary>
        /// Gets the time offset between local and MM.
        /// </summary>
        /// <value>The time offset between local and MM.</value>
        /// <remarks>Value is milli-seconds.</remarks>
        int TimeOffsetLocalMM { get; }

        /// <summary>
        /// Gets a value indicating whether [connected to directory].
        /// </summary>
        /// <value><c>true</c> if [connected to directory]; otherwise, <c>false</c>.</value>
        bool ConnectedToDirectory { get; }

        /// <summary>
        /// Gets a value indicating whether [logged in as super user].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [logged in as super user]; otherwise, <c>false</c>.
        /// </value>
        bool LoggedInAsSuperUser { get; }

        /// <summary>
        /// Gets the local host domain.
        /// </summary>
        /// <value>The local host domain.</value>
        string LocalHostDomain { get; }

        /// <summary>
        /// Gets the postmaster mailbox.
        /// </summary>
        /// <value>The postmaster mailbox.</value>
        string PostmasterMailbox { get; }
        
        /// <summary>
        /// Gets a value indicating whether [connected to mailbox].
        /// </summary>
        /// <value><c>true</c> if [connected to mailbox]; otherwise, <c>false</c>.</value>
        bool ConnectedToMailbox { get; }

        /// <summary>
        /// Gets the name of the host.
        /// </summary>
        /// <value>The name of the host.</value>
        string HostName { get; }

        /// <summary>
        /// Gets the domain alias.
        /// </summary>
        /// <value>The domain alias.</value>
        string DomainAlias { get; }

        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        string ConnectionType { get; }
        /// <summary>
        /// Gets a value indicating whether it is initialised.
        /// </summary>
        /// <value><c>true</c> if initialised; otherwise, <c>false</c>.</value>
        bool Initialised { get; }

        //
        // Interface methods
        //

        /// <summary>
        /// Gets the MM details.
        /// </summary>
        void GetMmsDetails();

        /// <summary>
        /// Utility method to establish a directory interface.
        /// </summary>
        void ConnectToDirectory();

        /// <summary>
        /// Utility method to remove a directory interface.
        /// </summary>
        void DisconnectFromDirectory();

        /// <summary>
        /// Retrieves the prevailing audio format.
        /// </summary>
        /// <returns>The format code.</returns>
        string RetrievePrevailingAudioFormat();

        /// <summary>
        /// Gets the mail address of the specified user.
        /// </summary>
        /// <param name="ext">Mailbox identifier.</param>
        /// <returns>Complete mail address of the user.</returns>
        string GetUserMailAddress(string ext);

        /// <summary>
        /// Gets the user prefix from mail address.
        /// </summary>
        /// <param name="mailAddress">The mail address.</param>
        /// <returns>The user.</returns>
        string GetUserFromMailAddress(string mailAddress);

        /// <summary>
        /// Sets the recorded name of the specified mailbox from the specified file.
        /// </summary>
        void SetRecordedName(string mmext, string path);

        /// <summary>
        /// Gets the max attachment size in bytes.
        /// </summary>
        /// <param name="mmext">The extension.</param>
        long GetMailboxMaxAttachmentSize(string mmext);

        /// <summary>
        /// Gets the active duration of the TUI session.
        /// </summary>
        /// <param name="mmext">The extension.</param>
        long GetMailboxActiveTUI(string mmext);

        /// <summary>
        /// Gets the optional greeting rule.
        /// </summary>
        /// <param name="ext">The extension.</param>
        int GetOptionalGreetingRule(string ext, string optionalgreetingrule);

        /// <summary>
        /// Check if the subscriber exists
        /// </summary>
        bool CheckSubscriberExists(string subscriber);

        /// <summary>
        /// Reads the subscriber list.
        /// </summary>
        void RetrieveSubscriberList();

        /// <summary>
        /// Releases the subscriber list.
        /// </summary>
        void ReleaseSubscriberList();

        /// <summary>
        /// Sets the mailbox variables.
        /// </summary>
        void SetSubscriberVariable(string ext, string varname, string varvalue);

        /// <summary>
        /// Retrieves whether EAG is Enabled.
        /// </summary>
        string IsEagEnabled(string mailboxNumber);
        
        /// <summary>
        /// Retrieves the Recorded Name of the Name Greeting.
        /// </summary>
        bool GetRecordedName(string mailboxNumber, string configPath);

        /// <summary>
        /// Function to Retrieve Subscriber List.
        /// </summary>
        string[] GetSubscriberList();

        /// <summary>
        /// Loads the subscriber password.
        /// </summary>
        string GetUserPassword(string ext);

        /// <summary>
        /// Checks whether the platform is AAM or Galdevia MM.
        /// </summary>
        bool bIsAAM();

        /// <summary>
        /// Connects to IMAP Server
        /// </summary>
        void ConnectToImapServer();

        /// <summary>
        /// Login and select mailbox
        /// </summary>
        /// <param name="details"></param>
        void SelectMailbox(MailboxDetails details);

        /// <summary>
        /// Close selected mailbox
        /// </summary>
        void CloseMailbox();

        /// <summary>
        /// Disconnect from IMAP server
        /// </summary>
        void DisconnectFromImapServer();
        /// <summary>
        /// Sends the various properties for the composed voice message.
        /// </summary>
        void ComposeMessage(string dateTime, bool bIsPrivate, bool bIsUrgent, bool bIsMultiPart, string mailType, string sender, string source, string recipient, string subject, string callerID, bool isLocalSub, bool bIsNew, bool bIsNotified);

        /// <summary>
        /// Adds the message component containing WAV file path.
        /// </summary>
        void InsertVoiceMessageComponent(string filePath);

        /// <summary>
        /// Adds the message component containing text file path.
        /// </summary>
        void InsertBodyTextComponent(string filePath);

        /// <summary>
        /// Adds the message component containing FAX file path.
        /// </summary>
        void InsertFaxComponent(string filePath);

        /// <summary>
        /// Adds the message component containing a generic attachment file path.
        /// </summary>
        void AddAttachment(string filePath);

        /// <summary>
        /// Final step of sending over the composed voice message.
        /// </summary>
        void AppendMessage();

        /// <summary>
        /// Appends the greetings to mailbox.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        void AppendGreetingToMailbox(string filepath, GREETING_TYPE gt);

        /// <summary>
        /// Discards the message.
        /// </summary>
        void DiscardMessage();

        /// <summary>
        /// Sends the no operation.
        /// </summary>
        void SendNoOperation();

        /// <summary>
        /// Retrieves the static mailbox properties.
        /// </summary>
        string GetMailboxProperties();

        /// <summary>
        /// Sets the mailbox properties.
        /// </summary>
        /// <param name="mailboxProperties">The mailbox properties.</param>
        void SetMailboxProperties(string mailboxProperties);
      
        /// <summary>
        /// Retrieves the greeting rules.
        /// </summary>
        string GetGreetingRules();

        /// <summary>
        /// Sets the greeting rules.
        /// </summary>
        /// <param name="greetingRules">Rules are parsed as csv values complying to the CMS IMAP specification</param>
        void SetGreetingRules(string greetingRules);

        /// <summary>
        /// Retrieves the mailbox messages.
        /// </summary>
        /// <param name="mailboxDirPath">The mailbox directory path.</param>
        /// <param name="mfilter">The mailbox filter to be used in IMAP lookup.</param>
        int RetrieveMailboxMessages(string mailboxDirPath, MailboxFilter mfilter);

        /// <summary>
        /// Retrieves the mailbox greetings.
        /// </summary>
        /// <param name="mailboxDirPath">The mailbox directory path.</param>
        /// <param name="mfilter">The mailbox filter to be used in IMAP lookup.</param>
        int RetrieveMailboxGreetings(string mailboxDirPath, MailboxFilter mfilter);

        /// <summary>
        /// Gets an array of message size.
        /// </summary>
        /// <param name="mfilter">The mailbox filter to be used in IMAP lookup.</param>
        int[] RetrieveMailboxMessageSizeList(MailboxFilter mfilter);

        /// <summary>
        /// Gets an array of greeting size.
        /// </summary>
        /// <param name="mfilter">The mailbox filter to be used in IMAP lookup.</param>
        int[] RetrieveMailboxGreetingSizeList(MailboxFilter mfilter);
    }
}
