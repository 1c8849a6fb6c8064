using System;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// The file calls StreamInfo makes on a stream path: CreateFile gives an open handle for a
    /// FileStream, DeleteFile removes the stream.
    /// </summary>
    public static class Kernel32Wrapper
    {
        public const uint GENERIC_READ = 0x80000000;
        public const uint GENERIC_WRITE = 0x40000000;

        public static uint Access2API(FileAccess access)
        {
            switch (access)
            {
                case FileAccess.Read: return GENERIC_READ;
                case FileAccess.Write: return GENERIC_WRITE;
                default: return GENERIC_READ | GENERIC_WRITE;
            }
        }

        public static IntPtr CreateFile(string fileName, uint access, FileShare share, int securityAttributes,
            FileMode mode, int flags, int template)
        {
            FileAccess fileAccess = access == GENERIC_READ ? FileAccess.Read : access == GENERIC_WRITE ? FileAccess.Write : FileAccess.ReadWrite;
            FileStream stream = new FileStream(fileName, mode, fileAccess, share);
            // The handle is handed to the caller's FileStream, which closes it; this one lets go.
            GC.SuppressFinalize(stream);
            SafeFileHandle handle = stream.SafeFileHandle;
            IntPtr raw = handle.DangerousGetHandle();
            handle.SetHandleAsInvalid();
            return raw;
        }

        public static bool DeleteFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            File.Delete(fileName);
            return true;
        }
    }
}
