/*
 * Signature for reporting an operation's end with message text and icon.
 */
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
    public delegate void OperationEndHandler(object sender, string msg, MessageBoxIcon icon);
}
