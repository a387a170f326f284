using System.Drawing;

namespace Act20cParameterUI
{
    /// <summary>
    /// The resources as the pages name them: the images of Properties.Resources, and the NE 107
    /// icons of the diagnosis table header and the state lights (blank placeholders).
    /// </summary>
    internal class Resources : Properties.Resources
    {
        internal static class DeviceIcons
        {
            internal static Bitmap DeviceFailure { get { return new Bitmap(32, 32); } }
            internal static Bitmap DeviceCheckFunction { get { return new Bitmap(32, 32); } }
            internal static Bitmap DeviceMaintenanceRequired { get { return new Bitmap(32, 32); } }
            internal static Bitmap DeviceOutOfSpecification { get { return new Bitmap(32, 32); } }
            internal static Bitmap DeviceDiagnosisPassiv { get { return new Bitmap(32, 32); } }
        }

        internal static class LightAlarm
        {
            internal static Bitmap On { get { return new Bitmap(16, 16); } }
            internal static Bitmap GreenOn { get { return new Bitmap(16, 16); } }
            internal static Bitmap RedOn { get { return new Bitmap(16, 16); } }
        }
    }
}
