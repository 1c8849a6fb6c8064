namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// Header files store this by name, so renaming a member breaks files saved earlier.
    /// </summary>
    public enum MSG_TYPE
    {
        IncomingMessage = 0,
        OutgoingMessage = 1,
        ArchivedMessage = 2,
        Greeting        = 3 ,
        RecordedName    = 4,
        NoMessage       = 5
    }

    /// <summary>
    /// Stored by name in the primary media field of saved headers.
    /// </summary>
    public enum MSG_FORMAT
    {
        Audio,
        Text,
        Fax,
        Binary
    }

    public enum PRIVACY_STATUS
    {
        Public,
        Private
    }

    public enum PRIORITY_STATUS
    {
        Urgent,
        NotUrgent
    }

    public enum OPERATION
    {
        Retrieve,
        Estimate
    }

    /// <summary>
    /// Message status
    /// </summary>
    public enum MSG_STATUS
    {
        New                = 0, // message has been not opened
        Unopened           = 1, // message has been not opened
        Old                = 2, // message has been heard, responded to or copied
		DeliveredAccessed  = 3, // message has been delivered but not opened
		Delivered          = 4, // message has been delivered to subscriber's mailbox
		Undelivered        = 5, // delivery failed and message is being retried
		NotDeliverable     = 6, // message is not deliverable
        InFileCabine       = 7, // message is in file cabinet
        FYI_READ           = 8, // an information-only message that has been read
        // The categories of an Audix message, which the Audix Reader keeps as its status
        URGENT             = 9,
        PERSONAL           = 10,
        NORMAL             = 11,
        PRIVATE            = 12,
        INFORMATION        = 13,
        RECEIPT            = 14,
        NON_DELIVERY       = 15,
        UNKNOWN            = 16
    }

	/// <summary>
	/// The name is written as the severity text of each event log row.
	/// </summary>
	public enum Severity
	{
		Info,
		Warning,
		MergeIssue,
		Error,
		Fatal
	}
}
