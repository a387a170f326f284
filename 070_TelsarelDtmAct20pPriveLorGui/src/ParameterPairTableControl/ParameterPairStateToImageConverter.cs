/*
 * Maps the value's and the DTM's parameter states to a status icon for a WPF multi-binding,
 * letting the more severe of the two decide: Unavailable, then Invalid, then Refreshing, then
 * Modified, else no image. The chosen System.Drawing bitmap is copied into a BitmapSource through
 * a GDI handle, and both the handle and the bitmap are released before returning.
 */
namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Data;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using SydaRio.DtmManager.Gui.Resources;
    using SydaRio.DtmManager.Parameter.Types.Core;

    public class ParameterPairStateToImageConverter : IMultiValueConverter
    {
        /// <summary>
        /// Frees the GDI handle made by GetHbitmap, which the managed Bitmap does not release on
        /// its own.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject( IntPtr hObject );

        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            // Both bound values must already be ParameterState, else no icon is shown.
            if ( !( values[0] is ParameterState ) || !( values[1] is ParameterState ) )
            {
                return null;
            }

            ParameterState valueState = (ParameterState)values[0];
            ParameterState dtmState = (ParameterState)values[1];

            System.Drawing.Bitmap stateIcon = null;

            try
            {
                // Checks run in order, so for a value state of Modified and a DTM state of Invalid
                // the invalid icon wins.
                if (valueState == ParameterState.Unavailable || dtmState == ParameterState.Unavailable) 
                {
                    stateIcon = StatusImages.InsecureValue;
                }
                else if (valueState == ParameterState.Invalid || dtmState == ParameterState.Invalid) 
                {
                    stateIcon = StatusImages.InvalidValue;
                }
                else if(valueState == ParameterState.Refreshing || dtmState == ParameterState.Refreshing) 
                {
                    //The indicator image for the dynamic refreshing process (parameter bus cyclic telegram)
                    stateIcon = StatusImages.DynamicValue;
                }
                else if (valueState == ParameterState.Modified || dtmState == ParameterState.Modified) 
                {
                    stateIcon = StatusImages.ValueIsChangedByUser;
                }

                if (stateIcon != null)
                {
                    IntPtr hBitmap = stateIcon.GetHbitmap();
                    try
                    {
                        // The pixels are copied into the BitmapSource, so the handle can be
                        // deleted once this returns.
                        return Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            System.Windows.Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                    }
                }
            }
            finally
            {
                if (stateIcon != null)
                {
                    // Runs even if creating the image throws.
                    stateIcon.Dispose();
                }
            }

            return null;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            // Only one-way binding is supported.
            throw new NotImplementedException();
        }
    }
}
