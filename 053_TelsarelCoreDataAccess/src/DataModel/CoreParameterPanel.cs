using System.Collections.Generic;
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
    /// <summary>
    /// Panel of fields, serialized as a ParameterPanel element with Name as an attribute and each
    /// field as a Field child inside a Fields wrapper.
    /// </summary>
    [System.Serializable]
    [XmlRoot("ParameterPanel")]
    public class CoreParameterPanel : CoreNotifyPropertyChanged
    {
        private List<CoreField> _fields;

        private string _name;


        /// <summary>
        ///     Initializes a new instance of the <see cref="CoreParameterPanel" /> class.
        /// </summary>
        public CoreParameterPanel()
        {
            // Starts with an empty list, so a panel without a Fields element still yields a usable
            // list rather than null.
            Fields = new List<CoreField>();
        }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get => _name;
            set => OnPropertyChanged(ref _name, value, "Name");
        }

        /// <summary>
        ///     Gets or sets the fields.
        /// </summary>
        [XmlArray("Fields")]
        [XmlArrayItem("Field")]
        public List<CoreField> Fields
        {
            get => _fields;
            // Replacing the list raises a change notification; adding or removing items in the
            // existing list does not.
            set => OnPropertyChanged(ref _fields, value, "Fields");
        }
    }
}
