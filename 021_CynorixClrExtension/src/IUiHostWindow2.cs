using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Cynorix.ClrExtension
{
	/// <summary>
	/// Extends the UI host with the ability to re-parent an HWND which may be .NET-owned or external.
	/// </summary>
	public interface IUiHostWindow2 : IUiHostWindow {
		/// <summary>
		/// Determines if the UI host can host an HWND.
		/// </summary>
		/// <remarks>
		/// If the return value is false, the call to <see cref="HostHwnd"/> will throw a <see cref="NotSupportedException"/>.
		/// </remarks>
		bool SupportsHwndHosting { get; }
		
		/// <summary>
		/// Hosts a native control given its HWND.
		/// </summary>
		/// <param name="hwnd">The Win32 handle of the native control to be hosted.</param>
		/// <remarks>
		/// It is up to the UI host to re-parent the control, if necessary.
		/// </remarks>
		void HostHwnd(IntPtr hwnd);
	}
}
