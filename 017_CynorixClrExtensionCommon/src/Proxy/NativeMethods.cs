using System;
using System.Runtime.InteropServices;

namespace Cynorix.ClrExtension.Common.Proxy
{
  /// <summary>
  /// Win32 calls of the surrogate client: window parents, focus and the DPI awareness handed to the
  /// surrogate process.
  /// </summary>
  internal static class NativeMethods
  {
    internal enum ProcessDpiAwareness
    {
      DpiUnaware = 0,
      SystemDpiAware = 1,
      PerMonitorDpiAware = 2
    }

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern IntPtr GetParent(IntPtr hWnd);

    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool BringWindowToTop(IntPtr hWnd);

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool IsProcessDPIAware();

    [DllImport("shcore.dll")]
    private static extern int GetProcessDpiAwareness(IntPtr hprocess, out ProcessDpiAwareness value);

    /// <summary>
    /// Asks for the DPI awareness of this process (Windows 8.1 and later); false when the call is not
    /// available or fails.
    /// </summary>
    internal static bool SafeGetProcessDpiAwareness(out ProcessDpiAwareness dpiAwareness)
    {
      try
      {
        return GetProcessDpiAwareness(IntPtr.Zero, out dpiAwareness) == 0;
      }
      catch (DllNotFoundException)
      {
      }
      catch (EntryPointNotFoundException)
      {
      }

      dpiAwareness = ProcessDpiAwareness.DpiUnaware;
      return false;
    }
  }
}
