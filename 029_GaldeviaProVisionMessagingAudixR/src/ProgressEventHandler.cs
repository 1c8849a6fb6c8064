/*
 * Parameterless callback signature for signalling progress; it carries no data.
 */
namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
    public delegate void ProgressEventHandler();
}
