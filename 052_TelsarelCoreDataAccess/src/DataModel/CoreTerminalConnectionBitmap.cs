/*
 * Pairs a terminal connection bitmap's name, kept as an XML attribute, with the image itself,
 * which XmlIgnore leaves out of serialization.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
    using System;
    using System.Drawing;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("TerminalConnectionBitmap")]
    public class CoreTerminalConnectionBitmap
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlIgnore]
        public Bitmap Bitmap { get; set; }
    }
}
