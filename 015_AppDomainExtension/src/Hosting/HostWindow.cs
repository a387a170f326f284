/*
 * Embeds a window owned by another AppDomain into the WPF tree as an HwndHost and talks to it
 * through custom window messages. BuildWindowCore reparents the remote handle under the WPF parent
 * and hooks the main window's HwndSource. MeasureOverride first sends the parent handle with
 * 0x402, then asks for a desired size with 0x401; both messages carry the packed constraint. Focus
 * moves inward on tab through 0x403. When the hook sees 0x403 coming back, focus goes to the first
 * Button of the enclosing UserControl. DestroyWindowCore only undoes the hook.
 */
namespace AppDomainExtension.Hosting
{
   using System;
   using System.Windows;
   using System.Windows.Interop;
   using System.Windows.Threading;
   using System.Runtime.InteropServices;

   using Utility;
   using System.Windows.Controls;
   using System.Windows.Media;
   using System.Diagnostics.CodeAnalysis;
   using System.Windows.Input;
   
   internal class HostWindow : HwndHost, IKeyboardInputSink
   {
      /// <summary>
      /// Handle received from the loader; BuildWindowCore makes it this host's window.
      /// </summary>
      private readonly IntPtr _hwndRemoteChild;
      /// <summary>
      /// Stays zero unless BuildWindowCore found the main window's HwndSource; its value is sent to
      /// the remote side in the 0x402 message.
      /// </summary>
      private IntPtr _hwndParentWindow = IntPtr.Zero;
      /// <summary>
      /// Kept so that DestroyWindowCore removes the hook from the same source it was added to.
      /// </summary>
      private HwndSource _hookedSource;

      public HostWindow(IntPtr hwndRemoteChild)
      {
         _hwndRemoteChild = hwndRemoteChild;
      }
      
      bool IKeyboardInputSink.TabInto(TraversalRequest request)
      {
         // A null request returns true without moving focus into the remote child.
         if (request == null)
         {
            return true;
         }

         SetFocusToRemoteChild();

         return true;
      }

      public IntPtr WndHook(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
      {
         // 1027 equals 0x403, the value WpfHost.MoveFocusToRemoteParentWindow sends when focus
         // leaves the remote content; the message is consumed, and focus goes to the parent window
         // and then to the action button.
         if (msg == 1027 /*MessageSetChildFocus*/)
         {
            handled = true;

            NativeMethods.SetForegroundWindow(_hwndParentWindow);
            NativeMethods.SetFocus(_hwndParentWindow);

            SetFocusToActionArea();

            return IntPtr.Zero;
         }

         handled = false;
         return IntPtr.Zero;
      }

      protected override HandleRef BuildWindowCore(HandleRef hwndParent)
      {
         NativeMethods.SetParent(_hwndRemoteChild, hwndParent.Handle);

         // Without a main window or its HwndSource, no hook is installed, so a returning 0x403 is
         // not handled here and the parent handle stays zero.
         if (Application.Current != null && Application.Current.MainWindow != null)
         {
            var hwndSource = (HwndSource)PresentationSource.FromDependencyObject(Application.Current.MainWindow);
            if (hwndSource != null)
            {
               hwndSource.AddHook(WndHook);
               _hookedSource = hwndSource;
               
               _hwndParentWindow = hwndParent.Handle;
            }
         }

         return new HandleRef(this, _hwndRemoteChild);
      }

      /// <summary>
      /// Only removes the hook: the remote window belongs to the other domain and is not destroyed from here.
      /// </summary>
      protected override void DestroyWindowCore(HandleRef hwnd)
      {
         if (_hookedSource != null)
         {
            _hookedSource.RemoveHook(WndHook);
            _hookedSource = null;
         }
      }

      protected override Size MeasureOverride(Size constraint)
      {
         // An unbounded axis is encoded as 0xFFFF, which WpfHost decodes back to infinity; finite
         // values are truncated to whole units.
         var width = double.IsPositiveInfinity(constraint.Width) ? 0xFFFF : (int)constraint.Width;
         var height = double.IsPositiveInfinity(constraint.Height) ? 0xFFFF : (int)constraint.Height;

         // Width goes in the low 16 bits and height in the high 16, so a 300 by 200 constraint
         // packs to 0x00C8012C.
         var constraintPacked = (width | ((height & 0xFFFF) << 16));

         // The parent handle is sent before measuring so the remote side can later send focus back
         // to it.
         NativeMethods.SendMessage(_hwndRemoteChild,
                                   0x402 /*MessageSetParentWindow*/,
                                   _hwndParentWindow,
                                   new IntPtr(constraintPacked));

         var desiredSizePacked = NativeMethods.SendMessage(_hwndRemoteChild,
                                                           0x401 /*MessageMeasure*/,
                                                           IntPtr.Zero,
                                                           new IntPtr(constraintPacked));

         // Unpacks the reply the same way: 0x00C8012C gives a width of 300 and a height of 200.
         var realWidth = desiredSizePacked.ToInt32() & 0xFFFF;
         var realHeight = (int)(desiredSizePacked.ToInt32() & 0xFFFF0000) >> 16;

         // A zero or negative half means the remote side gave no usable size, so WPF's default
         // measurement is used instead.
         if (realWidth <= 0 || realHeight <= 0)
         {
            return base.MeasureOverride(constraint);
         }

         // The reported size never exceeds the constraint on either axis.
         return new Size(Math.Min(realWidth, constraint.Width), Math.Min(realHeight, constraint.Height));
      }

      /// <summary>
      /// Depth-first search that returns the first T in child order; each child is tested before
      /// its own descendants, and null comes back when none exists.
      /// </summary>
      private static T GetChildOfType<T>(DependencyObject depObj) where T : DependencyObject
      {
         if (depObj == null)
         {
            return null;
         }
         for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
         {
            var child = VisualTreeHelper.GetChild(depObj, i);

            var result = (child as T) ?? GetChildOfType<T>(child);

            if (result != null)
            {
               return result;
            }
         }

         return null;
      }

      private void SetFocusToRemoteChild()
      {
         NativeMethods.SendMessage(_hwndRemoteChild,
                                   0x403 /*MessageSetChildFocus*/,
                                   IntPtr.Zero,
                                   IntPtr.Zero);
      }

      private void SetFocusToActionArea()
      {
         // Posted to the dispatcher rather than run inline; the callback sleeps 100 ms on the UI
         // thread before it searches.
         Application.Current.Dispatcher.BeginInvoke(
            DispatcherPriority.Normal,
            new Action(() =>
            {
               System.Threading.Thread.Sleep(100);

               var parent = VisualTreeHelper.GetParent(this) as FrameworkElement;

               // Climbs the visual parents to the nearest UserControl; the walk also stops at a
               // parent that is not a FrameworkElement.
               while (parent != null && !(parent is UserControl))
               {
                  parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;
               }

               if (parent != null)
               {
                  // The first Button found depth-first inside that UserControl gets focus.
                  var ourAction = GetChildOfType<Button>(parent);
                  if (ourAction != null)
                  {
                     ourAction.Focus();
                  }
               }
            }));
      }
   }
}
