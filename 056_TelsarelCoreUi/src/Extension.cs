/*
 * Converts a System.Drawing icon into a WPF ImageSource by way of a GDI bitmap handle, and frees
 * that handle once the conversion is done.
 */
using System;
using System.ComponentModel;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using Telsarel.Core.Ui;
using System.Drawing;
using System.Windows.Media;


namespace Telsarel.Core.Ui
{
    public static class Extension
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static ImageSource IconToImageSource(Icon icon)
        {
            // GetHbitmap returns a GDI handle that the caller owns and must free with
            // DeleteObject.
            var handle = icon.ToBitmap().GetHbitmap();

            var bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                    handle,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                   System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());


            // A failed release throws Win32Exception, which reads the error code kept because of
            // SetLastError = true.
            if (!DeleteObject(handle))
            {
                throw new Win32Exception();
            }
            return bitmapSource;
        }
    }
}
