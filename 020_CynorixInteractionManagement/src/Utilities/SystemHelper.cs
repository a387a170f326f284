/*
 * Reports whether the process and the OS are 64-bit, and returns one of two common program-files
 * folders through a small enum of its own rather than Environment.SpecialFolder.
 */
using System;

namespace Cynorix.InteractionManagement.Utilities
{
    /// <summary>
    /// Process and operating system facts used to find the default DTM folder.
    /// </summary>
    internal static class SystemHelper
    {
        internal enum SpecialFolder
        {
            CommonProgramFiles,
            CommonProgramFilesX86
        }

        public static bool Is64BitProcess
        {
            get { return Environment.Is64BitProcess; }
        }

        public static bool Is64BitOs
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        public static string GetFolderPath(SpecialFolder folder)
        {
            switch (folder)
            {
                case SpecialFolder.CommonProgramFilesX86:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
                // Any value other than CommonProgramFilesX86 maps to the plain CommonProgramFiles
                // folder.
                default:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            }
        }
    }
}
