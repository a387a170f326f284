/*
 * Holds a data item's protocol metadata for XML serialization as a ProtocolInfo element: a
 * MapsToParameter attribute and a list of protocol entries. Both setters route the new value, the
 * backing field by reference and the property name through the base class helper.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Shared;

    [Serializable]
    [XmlRoot("ProtocolInfo")]
    public class CoreProtocolInfo : CoreNotifyPropertyChanged
    {
        private string _mapsToParameter;
        private List<CoreProtocolEntry> _coreProtocolEntries;

        public CoreProtocolInfo()
        {
            // Starts with an empty list, so a freshly constructed instance has no null entry list.
            CoreProtocolEntries = new List<CoreProtocolEntry>();
        }

        [XmlAttribute]
        public string MapsToParameter
        {
            get => _mapsToParameter;
            set => OnPropertyChanged(ref _mapsToParameter, value, nameof(MapsToParameter));
        }

        /// <summary>
        /// Serialized as a ProtocolEntries element that wraps one ProtocolEntry element per item.
        /// </summary>
        [XmlArray("ProtocolEntries")]
        [XmlArrayItem("ProtocolEntry")]
        public List<CoreProtocolEntry> CoreProtocolEntries
        {
            get => _coreProtocolEntries;
            set => OnPropertyChanged(ref _coreProtocolEntries, value, nameof(CoreProtocolEntries));
        }
    }
}
