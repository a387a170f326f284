/*
 * XML-serializable name/value pair, written as attributes of a ProtocolEntry element, whose
 * setters report changes through the inherited property-change helper.
 */
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
    [System.Serializable]
    [XmlRoot("ProtocolEntry")]
    public class CoreProtocolEntry : CoreNotifyPropertyChanged
    {
        private string _name;

        private string _value;


        [XmlAttribute]
        public string Name
        {
            get => _name;
            // The field goes by reference so the inherited helper can assign it; the string names
            // the property being changed.
            set => OnPropertyChanged(ref _name, value, "Name");
        }

        [XmlAttribute]
        public string Value
        {
            get => _value;
            set => OnPropertyChanged(ref _value, value, "Value");
        }
    }
}
