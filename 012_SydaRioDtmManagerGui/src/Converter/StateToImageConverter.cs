/*
 * Turns a ParameterState binding value into a WPF BitmapSource status icon taken from GDI+ bitmap
 * resources. Modified, Refreshing, Unavailable and Invalid each pick an image. Any other state, or
 * a value that is not a ParameterState, yields null. Each conversion goes through a GDI bitmap
 * handle, and finally blocks free the handle and the fetched Bitmap even if creation throws.
 */
using SydaRio.DtmManager.Parameter.Types.Core;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using BmpResources = SydaRio.DtmManager.Gui.Resources.StatusImages;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SydaRio.DtmManager.Gui.Converter
{
    public class StateToImageConverter : IValueConverter
    {
        /// <summary>
        /// GetHbitmap gives the caller a new GDI handle that only DeleteObject releases, so this
        /// import is needed to free it.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The is test also fails for null, so a null binding value returns null rather than
            // throwing.
            if (!(value is ParameterState))
                return null;
            ParameterState state = (ParameterState)value;

            BitmapSource bmps = null;
            Bitmap bmp = null;
            try
            {
                switch (state)
                {
                    case ParameterState.Modified:
                        bmp = BmpResources.ValueIsChangedByUser;
                        break;
                    case ParameterState.Refreshing:
                        bmp = BmpResources.DynamicValue;
                        break;
                    case ParameterState.Unavailable:
                        bmp = BmpResources.InsecureValue;
                        break;
                    case ParameterState.Invalid:
                        bmp = BmpResources.InvalidValue;
                        break;
                }

                if (bmp != null)
                {
                    IntPtr hBitmap = bmp.GetHbitmap();
                    try
                    {
                        // Int32Rect.Empty converts the whole bitmap. The inner finally deletes the
                        // handle right after, whether or not this call succeeds.
                        bmps = Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                    }
                }
                return bmps;
            }
            finally
            {
                // Disposal runs only after the BitmapSource has been built; moving it earlier
                // would hand GetHbitmap a disposed Bitmap.
                if (bmp != null)
                    bmp.Dispose();
            }
        }

        /// <summary>
        /// The converter is one-way, so a TwoWay binding that pushes a value back will throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
