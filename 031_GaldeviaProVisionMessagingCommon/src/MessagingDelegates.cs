/*
 * Parameterless callback types; the kill type lets a wait form stop a running tool.
 */
namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    public delegate void NotifyCancelDelegate();

    public delegate void NotifyKillDelegate();
}
