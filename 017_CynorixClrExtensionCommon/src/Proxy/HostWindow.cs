using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace Cynorix.ClrExtension.Common.Proxy
{
  /// <summary>
  /// WPF element that shows the client window the surrogate process created for a DTM user interface:
  /// the foreign window handle becomes a child of this element's host window.
  /// </summary>
  internal class HostWindow : HwndHost
  {
    readonly IntPtr _childHandle;

    public HostWindow(IntPtr childHandle)
    {
      _childHandle = childHandle;
    }

    protected override HandleRef BuildWindowCore(HandleRef hwndParent)
    {
      NativeMethods.SetParent(_childHandle, hwndParent.Handle);
      return new HandleRef(this, _childHandle);
    }

    protected override void DestroyWindowCore(HandleRef hwnd)
    {
      NativeMethods.SetParent(hwnd.Handle, IntPtr.Zero);
    }
  }
}
