/*
 * Declares an internal class whose only member is a constructor that does nothing.
 */
namespace Galdevia.ProVision.Common.CommonModel
{
    class ArchiveOptions
    {
        public ArchiveOptions()
        {
        }
    }
}
