using System.Drawing;
using System.Xml.Serialization;

namespace Telsarel.Core.DataAccess.DataModel
{
    /// <summary>
    /// Only the name is stored in XML; the bitmap has to be loaded and assigned separately after
    /// deserialization.
    /// </summary>
    [System.Serializable]
    [XmlRoot("TerminalConnectionBitmap")]
    public class CoreTerminalConnectionBitmap
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the bitmap. Not serialized.
        /// </summary>
        [XmlIgnore]
        public Bitmap Bitmap { get; set; }
    }
}
