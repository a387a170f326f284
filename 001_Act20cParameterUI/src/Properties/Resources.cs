/*
 * Provides the images of the user interface as static properties of fixed sizes. Each getter
 * returns a new Bitmap, in the default 32-bit ARGB format with nothing drawn on it, on every call.
 * Two reads never share an instance, and each returned bitmap is the caller's to dispose.
 */
using System.Drawing;

namespace Act20cParameterUI.Properties
{
    /// <summary>
    /// Images of the user interface: identification area, terminal drawings and state lights. The
    /// images are blank placeholders of the sizes the controls show them in.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// All members are static, so an instance holds nothing.
        /// </summary>
        internal Resources()
        {
        }

        internal static Bitmap company_logo
        {
            get { return new Bitmap(64, 64); }
        }

        internal static Bitmap act20c_device
        {
            get { return new Bitmap(64, 64); }
        }

        /// <summary>
        /// Portrait, 120 wide by 160 high, unlike the 160 by 120 terminal images below.
        /// </summary>
        internal static Bitmap device_front
        {
            get { return new Bitmap(120, 160); }
        }

        internal static Bitmap Terminal_Ground_Input_Current_Active
        {
            get { return new Bitmap(160, 120); }
        }

        internal static Bitmap Terminal_Ground_Input_Current_Passive
        {
            get { return new Bitmap(160, 120); }
        }

        internal static Bitmap Terminal_Ground_Input_Voltage
        {
            get { return new Bitmap(160, 120); }
        }

        internal static Bitmap Terminal_Ground_Output_Current
        {
            get { return new Bitmap(160, 120); }
        }

        internal static Bitmap Terminal_Ground_Output_Voltage
        {
            get { return new Bitmap(160, 120); }
        }

        internal static Bitmap Terminal_Ground_Rj45
        {
            get { return new Bitmap(160, 120); }
        }

        /// <summary>
        /// The three state lights share the same 16 by 16 size.
        /// </summary>
        internal static Bitmap wi_light_green_on_16x16
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap wi_light_on_16x16
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap wi_light_red_on_16x16
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
