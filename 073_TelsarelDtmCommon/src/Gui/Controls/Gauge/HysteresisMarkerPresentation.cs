using System.Windows.Media;
using DevExpress.Xpf.Gauges;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// Marker Presentation for Gauge
    /// </summary>
    /// <seealso cref="DevExpress.Xpf.Gauges.CustomLinearScaleMarkerPresentation" />
    public class HysteresisMarkerPresentation : CustomLinearScaleMarkerPresentation
    {
		/// <summary>
		/// Fill raises no change notification, so it is set here before the marker is shown.
		/// </summary>
		public HysteresisMarkerPresentation(Brush fill)
		{
			this.Fill = fill;
		}

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        /// <value>The fill.</value>
        public Brush Fill { get; set; }
    }
}
