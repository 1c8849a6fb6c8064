using System;
using System.Collections.Generic;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Defines the OLsystemset-to-system interface required by OL to CMS/MM/OL operations.
    /// </summary>
    /// <remarks>MmsMessaging/WebInterface.cs</remarks>
    public interface WebInterface
    {
        //
        // Interface properties
        //

        /// <summary>
        /// Gets the officelinx details.
        /// </summary>
        /// <value>The officelinx details.</value>
        OLDetails OLDetails { get; }

        /// <summary>
        /// Gets the time offset between local and OL.
        /// </summary>
        /// <value>The time offset between local and OL.</value>
        int TimeOffsetLocalOL { get; }

        /// <summary>
        /// Gets a value indicating whether [connected to officelinx].
        /// </summary>
        /// <value><c>true</c> if [connected to officelinx]; otherwise, <c>false</c>.</value>
        bool ConnectedToOfficelinx { get; }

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
        /// Gets the office linx details.
        /// </summary>
        void GetOLDetails();

        /// <summary>
        /// Utility method to establish the OL interface.
        /// </summary>
        void ConnectToOL();

        /// <summary>
        /// Utility method to remove the OL interface.
        /// </summary>
        void DisconnectFromOL();

        /// <summary>
        /// Retrieves the prevailing audio format.
        /// </summary>
        /// <returns>Prevailing audio format code.</returns>
        string RetrievePrevailingAudioFormat();

        /// <summary>
        /// Gets the mail address of the specified user.
        /// </summary>
        /// <param name="ext">Mailbox identifier.</param>
        /// <param name="company">Company identifier.</param>
        /// <returns>Complete mail address of the user.</returns>
        string GetUserMailAddress(string ext, string company);

        /// <summary>
        /// Gets the mailbox id from the mailbox number.
        /// </summary>
        /// <param name="ext">Mailbox number.</param>
        /// <param name="company">Company identifier.</param>
        /// <returns>Mailbox id.</returns>
        string GetMailboxIDFromNumber(string ext, string company);

        /// <summary>
        /// Gets the user prefix from mail address.
        /// </summary>
        /// <param name="mailAddress">The mail address.</param>
        /// <returns>The user.</returns>
        string GetUserFromMailAddress(string mailAddress);

        /// <summary>
        /// Gather available subscriber data.
        /// </summary>
        void RetrieveSubscriberList();

        /// <summary>
        /// Release subscriber data.
        /// </summary>
        void ReleaseSubscriberList();

        /// <summary>
        /// Determines whether [is subscriber available] [the specified subscriber].
        /// </summary>
        /// <param name="subscriber">The subscriber.</param>
        /// <param name="company">The company.</param>
        /// <returns>
        ///   <c>true</c> if [is subscriber available] [the specified subscriber]; otherwise, <c>false</c>.
        /// </returns>
        bool CheckSubscriberExists(string subscriber, string company);
        /// <summary>
        /// Migrates the message.
        /// </summary>
        /// <param name="sourceMailbox">The source mailbox.</param>
        /// <param name="targetMailbox">The target mailbox.</param>
        /// <param name="company">The company.</param>
        /// <param name="remoteCofigPath">The remote cofig path.</param>
        /// <param name="originalMessageFile">The original message file.</param>
        /// <param name="multiPartFiles">The multi part files.</param>
        /// <param name="strMessageDate">The message date.</param>
        /// <param name="isPrivate">if set to <c>true</c> [private].</param>
        /// <param name="isUrgent">if set to <c>true</c> [urgent].</param>
        /// <param name="msgType">Type of the MSG.</param>
        /// <param name="strFrom">From.</param>
        /// <param name="strMailFrom">The mail from.</param>
        /// <param name="recipient">The recipient.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="callerID">The caller ID.</param>
        /// <param name="bIsLocal">if set to <c>true</c> [local].</param>
        /// <param name="isNew">if set to <c>true</c> [new].</param>
        /// <param name="isNotified">if set to <c>true</c> [notified].</param>
        bool MigrateMessage(string sourceMailbox, string targetMailbox, string company, string remoteCofigPath,
                            string originalMessageFile, List<string> multiPartFiles, string strMessageDate, bool isPrivate,
                            bool isUrgent, MSG_TYPE msgType, string strFrom, string strMailFrom, string recipient,
                            string subject, string callerID, bool bIsLocal, bool isNew, bool isNotified, string audioFormat);

        /// <summary>
        /// Migrates the RADID of the name greeting.
        /// </summary>
        /// <param name="targetMailbox">The target mailbox.</param>
        /// <param name="company">The company.</param>
        /// <param name="remoteRecNameFile">The remote rec name file.</param>
        /// <param name="greetingNumber">The greeting number.</param>
        /// <param name="language">The language.</param>
        /// <param name="audioFormat">The audio format Id</param>
        bool MigrateRecordedName(string targetMailbox, string company, string remoteRecNameFile, string greetingNumber,
                                 string language, string audioFormat);

        /// <summary>
        /// Migrates the greeting.
        /// </summary>
        /// <param name="targetMailbox">The target mailbox.</param>
        /// <param name="company">The company.</param>
        /// <param name="remoteGreetingNamePath">The remote greeting name path.</param>
        /// <param name="greetingName">Name of the greeting.</param>
        /// <param name="greetingNumber">The greeting number.</param>
        /// <param name="language">The language.</param>
        /// <param name="audioFormat">The audio format Id</param>
        bool MigrateGreeting(string targetMailbox, string company, string remoteGreetingNamePath, string greetingName,
                             string greetingNumber, string language, string audioFormat);

        /// <summary>
        /// Retrieves the company list.
        /// </summary>
        /// <returns>A map of company ids to company descriptions.</returns>
        Dictionary<string, string> RetrieveCompanyList();

        /// <summary>
        /// Gets the mailboxes for company.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        Dictionary<string, string> GetMailboxesForCompany(string companyId);

        /// <summary>
        /// Updates the mailbox.
        /// </summary>
        /// <param name="mailboxNumber">The mailbox number.</param>
        /// <param name="company">The company.</param>
        /// <param name="updateMap">The update map.</param>
        bool UpdateMailbox(string mailboxNumber, string company, Dictionary<string, string> updateMap);

        /// <summary>
        /// Gets the location ID.
        /// </summary>
        /// <param name="mailboxNumber">The mailbox number.</param>
        /// <param name="company">The company.</param>
        string GetLocationID(string mailboxNumber, string company);

        /// <summary>
        /// Gets an array of message size.
        /// </summary>
        /// <param name="mailboxNumber">The mailbox number.</param>
        /// <param name="company">The company.</param>
        /// <param name="mfilter">The mailbox filter to be used in IMAP lookup.</param>
        int[] RetrieveMailboxMessageSizeList(string mailboxNumber, string company, OLMailboxFilter mfilter);

        /// <summary>
        /// Gets an array of greeting size.
        /// </summary>
        /// <param name="mailboxNumber">The mailbox number.</param>
        /// <param name="company">The company.</param>
        /// <param name="languageId">The language id.</param>
        /// <param name="mfilter">The mailbox filter to be used in IMAP lookup.</param>
        int[] RetrieveMailboxGreetingSizeList(string mailboxNumber, string company, int languageId, OLMailboxFilter mfilter);
        
        /// <summary>
        /// Retrieves the mailbox messages.
        /// </summary>
        /// <param name="srcPath">The source path.</param>
        /// <param name="mailboxPath">The mailbox path.</param>
        /// <param name="company">The company.</param>
        /// <param name="timezone">The Time zone.</param>
        /// <param name="mailboxNo">The mailbox no.</param>
        /// <param name="formatFilter">The format to be used for the retrieved messages.</param>
        int RetrieveMailboxMessages(string srcPath, string mailboxPath, string company, string timezone, string mailboxNo, OLMailboxFilter formatFilter);

        /// <summary>
        /// Retrieves the mailbox greetings.
        /// </summary>
        /// <param name="srcPath">The source path.</param>
        /// <param name="mailboxPath">The mailbox path.</param>
        /// <param name="languageId">The language id.</param>
        /// <param name="company">The company.</param>
        /// <param name="mailboxNo">The mailbox no.</param>
        /// <param name="formatFilter">The format to be used for the retrieved greetings.</param>
        int RetrieveMailboxGreetings(string srcPath, string mailboxPath, int languageId, string company, string mailboxNo, OLMailboxFilter formatFilter);
    }


    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void OLChangeCursorHandler(object sender, EventArgs e);

    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void OLEstimateEndHandler(object sender, EventArgs e);

    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void OLOperationEndHandler(object sender, EventArgs e);
}
