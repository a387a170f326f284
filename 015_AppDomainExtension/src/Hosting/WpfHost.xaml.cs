/*
 * Hosts DTM content inside an HwndSource and answers the messages HostWindow sends from the other
 * side. WndHook handles three messages: for 0x401 it measures the content and returns the packed
 * desired size, for 0x402 it records the parent handle, and for 0x403 it focuses the content.
 * MoveFocusToRemoteParentWindow sends 0x403 back to that parent. Content may be a WPF element or a
 * Windows Forms control, which is wrapped in a WindowsFormsHost.
 */
namespace AppDomainExtension.Hosting
{
   using System;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Input;
   using System.Windows.Interop;
   using System.Windows.Threading;
   using Cynorix.FrameComponent.Utilities;
   using Forms = System.Windows.Forms;
   using FormsIntegration = System.Windows.Forms.Integration;
   using Utility;
   using System.Diagnostics.CodeAnalysis;
   
   /// <summary>
   /// Interaction logic for WpfHost.xaml
   /// </summary>
   public partial class WpfHost : IDisposable
   {
      private readonly HwndSource _hwndSource;
      /// <summary>
      /// Set only by the 0x402 message; until then it is zero, so sending focus back before any
      /// measure targets a zero handle.
      /// </summary>
      private IntPtr _hwndRemoteParent = IntPtr.Zero;
      private Forms.Control _winFormsContent;
      private UIElement _wpfContent;
      private FormsIntegration.WindowsFormsHost _host;
      /// <summary>
      /// Latches once the layout width of Windows Forms content matches its desired width.
      /// </summary>
      private bool _sizeInitialized;


      public WpfHost(HwndSource hwndSource)
      {
         InitializeComponent();

         Background = SystemColors.ControlBrush;
      
         _hwndSource = hwndSource;
      }

      private bool IsSizeInitialized
      {
         get
         {
            // A width of zero means no layout pass has happened yet; otherwise the truncated
            // actual and desired widths must be equal.
            var actual = (int)ActualWidth;
            if (actual == 0)
            {
               return false;
            }

            var desired = (int)DesiredSize.Width;
            return actual == desired;
         }
      }

      public void SetContent(object content)
      {
         var wpfContent = content as UIElement;
         if (wpfContent == null)
         {
            var winFormsContent = content as Forms.Control;
            if (winFormsContent != null)
            {
               // Container controls are switched to DPI autoscaling before being wrapped.
               var containerControl = winFormsContent as Forms.ContainerControl;
               if (containerControl != null)
               {
                  containerControl.AutoScaleMode = Forms.AutoScaleMode.Dpi;
               }

               _host = new FormsIntegration.WindowsFormsHost { Child = winFormsContent };
               wpfContent = _host;

               _winFormsContent = winFormsContent;
            }
            
         }

         if (wpfContent != null)
         {
            var wpfElement = wpfContent as FrameworkElement;
            if (wpfElement != null)
            {
               // NaN clears any fixed size, so the element sizes to its layout slot.
               wpfElement.Width = Double.NaN;
               wpfElement.Height = Double.NaN;
            }

            // For Windows Forms content this is the WindowsFormsHost, not the control itself.
            _wpfContent = wpfContent;
         }

         ContentHost.Children.Add(wpfContent);
      }

      public IntPtr WndHook(IntPtr hwnd,
                             int msg,
                             IntPtr wparam,
                             IntPtr lparam,
                             ref bool handled)
      {
         var result = IntPtr.Zero;

         switch (msg)
         {
               case 0x401 /*NativeMethods.MessageMeasure*/:
                  // The constraint arrives packed in lparam, and the desired size goes back as the
                  // message result.
                  var constraint = IntPtrToSizeConstraint(lparam);
                  Measure(constraint);
                  result = SizeToIntPtr(DesiredSize);
                  handled = true;
                  break;

               case 0x403 /*NativeMethods.MessageSetChildFocus*/:
                  FocusChildControl();
                  handled = true;
                  break;

               case 0x402 /*NativeMethods.MessageSetParentWindow*/:
                  _hwndRemoteParent = wparam;
                  handled = true;
                  break;
               
               default:
                  handled = false;
                  break;
         }

         return result;
      }

      public void MoveFocusToRemoteParentWindow()
      {
         NativeMethods.SendMessage(_hwndRemoteParent,
                                   0x403 /*MessageSetChildFocus*/,
                                   IntPtr.Zero,
                                   IntPtr.Zero);
      }

      protected override Size MeasureOverride(Size constraint)
      {
         if (!_sizeInitialized)
         {

            // Until the latch is set, Windows Forms content reports its control size, converted
            // from pixels to DIPs by GuiConverter.PixelToDip; WPF content goes straight to the
            // base measurement.
            if (_winFormsContent != null)
            {
                if (IsSizeInitialized)
                {
                _sizeInitialized = true;
                }
                else
                {
                    return GuiConverter.PixelToDip(_winFormsContent.Size);
                }
            }
         }

         return base.MeasureOverride(constraint);
      }

      private static IntPtr SizeToIntPtr(Size size)
      {
         // Each dimension is truncated and masked to 16 bits, so 300.7 by 200 becomes 0x00C8012C.
         return new IntPtr(((int)size.Width & 0xFFFF) | ((int)size.Height & 0xFFFF) << 16);
      }

      private static Size IntPtrToSizeConstraint(IntPtr ptr)
      {
         var value = ptr.ToInt64();
         var x = (int)(value & 0xFFFF);
         var y = (int)((value & 0xFFFF0000) >> 16);

         // 0xFFFF in either half stands for an unbounded axis, matching how HostWindow packs
         // infinity.
         return new Size(x == 0xFFFF ? Double.PositiveInfinity : x,
                         y == 0xFFFF ? Double.PositiveInfinity : y);
      }

      private void FocusChildControl()
      {
         // The source window is brought forward and focused before keyboard focus moves to the
         // first focusable element of the content.
         NativeMethods.SetForegroundWindow(_hwndSource.Handle);
         NativeMethods.SetFocus(_hwndSource.Handle);

         if (_wpfContent != null)
         {
            _wpfContent.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
         }
         else if (_winFormsContent != null)
         {
            _winFormsContent.Focus();
         }
      }


      public void Dispose()
      {
         Dispatcher d = Application.Current.Dispatcher;

         // When called from another thread, Dispose reposts itself to the application dispatcher
         // and returns before anything is released.
         if (!d.CheckAccess())
         {
            d.BeginInvoke(new Action(Dispose));
         }
         else
         {
            if (_hwndSource != null)
            {
               _hwndSource.Dispose();
            }

            if (_winFormsContent != null)
            {
               _winFormsContent.Dispose();
            }

            if (_host != null)
            {
               _host.Dispose();

               // The host is disposed first, and then its Child reference is cleared.
               _host.Child = null;
               _host = null;
            }
         }
      }
   }
}
