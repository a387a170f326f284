/*
 * Exposes the status-area bitmaps from an embedded resource table through a ResourceManager that
 * is created when first needed.
 */
namespace OEMFDTContainer.Controls.ButtonlessUi.Icons
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    ///   The parameter-state icons of the status area, read from StatusIcons.resx.
    /// </summary>
    public static class StatusIcons
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and reused after that.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("OEMFDTContainer.Controls.ButtonlessUi.Icons.StatusIcons", typeof(StatusIcons).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject returns null for a missing key, and the cast passes that null through instead
        /// of throwing.
        /// </summary>
        public static Bitmap InsecureValue { get { return (Bitmap)ResourceManager.GetObject("InsecureValue"); } }

        public static Bitmap InvalidValue { get { return (Bitmap)ResourceManager.GetObject("InvalidValue"); } }

        public static Bitmap ValueIsChangedByUser { get { return (Bitmap)ResourceManager.GetObject("ValueIsChangedByUser"); } }
    }
}
