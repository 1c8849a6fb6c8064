using System;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using MMSIMAPCOM;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Enum Mail Type
    /// </summary>
    enum MAIL_TYPE { EMAIL = 0x0001, VOICE = 0x0002, FAX = 0x0004};
    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void ChangeCursorHandler(object sender, EventArgs e);

    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void EstimateEndHandler(object sender, EventArgs e);

    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void OperationEndHandler(object sender, EventArgs e);

    /// <summary>
    /// Event type definition.
    /// </summary>
    public delegate void ProgressEventHandler();
}
