/*
 * Ties a list of protocol entries to the parameter named in MapsToParameter and serializes them as
 * a ProtocolInfo element holding a ProtocolEntries array; both setters route through the inherited
 * property-change helper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
    [System.Serializable]
    [XmlRoot("ProtocolInfo")]
    public class CoreProtocolInfo : CoreNotifyPropertyChanged
    {
        private string _mapsToParameter;

        private List<CoreProtocolEntry> _coreProtocolEntries;


        /// <summary>
        ///     Initializes a new instance of the <see cref="CoreProtocolInfo" /> class.
        /// </summary>
        public CoreProtocolInfo()
        {
            // A new instance starts with an empty list, so entries can be added before any list is
            // assigned; the assignment goes through the property setter, not the field.
            CoreProtocolEntries = new List<CoreProtocolEntry>();
        }

        [XmlAttribute]
        public string MapsToParameter
        {
            get => _mapsToParameter;
            set => OnPropertyChanged(ref _mapsToParameter, value, "MapsToParameter");
        }

        [XmlArray("ProtocolEntries")]
        [XmlArrayItem("ProtocolEntry")]
        public List<CoreProtocolEntry> CoreProtocolEntries
        {
            get => _coreProtocolEntries;
            set => OnPropertyChanged(ref _coreProtocolEntries, value, "CoreProtocolEntries");
        }
    }
}
