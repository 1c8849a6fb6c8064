using System.IO;
using System.Runtime.InteropServices;

namespace Galdevia.ProVision.Common
{
    /// <summary>
    /// File helpers of the tools.
    /// </summary>
    public class BaseCommon
    {
        // Read and write for the owner only (0600).
        private const uint OWNER_READ_WRITE = 0x180;

        [DllImport("libc", SetLastError = true)]
        private static extern int chmod(string path, uint mode);

        /// <summary>
        /// Leaves the file to its owner alone: no one else may read or write it.
        /// </summary>
        public static void ApplyFilePermissions(string path)
        {
            if (chmod(Path.GetFullPath(path).Replace('\\', '/'), OWNER_READ_WRITE) != 0)
            {
                throw new IOException("Cannot restrict the permissions of " + path + " (error " + Marshal.GetLastWin32Error() + ").");
            }
        }
    }
}
