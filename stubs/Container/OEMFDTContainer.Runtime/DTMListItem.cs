// Stand-in for a DTM instance in a project: its id, tag, state, type, instance data and attributes.
// Opening it gives a DTMProxy that works on this instance.
using System.Drawing;

namespace OEMFDTContainer.Runtime
{
    public class DTMListItem : IDTMListItem
    {
        private readonly DTMList _list;

        public DTMListItem(DTMList list, string dtmId, TypeInfoProvider typeInfo)
        {
            _list = list;
            DTMID = dtmId;
            DTMTypeInfo = typeInfo;
            TAG = typeInfo.Name;
            DTMState = DTMStateEnum.csRunning;
            CustomAttributes = new CustomAttributes();
        }

        public string DTMID { get; private set; }

        public string TAG { get; set; }

        public DTMStateEnum DTMState { get; set; }

        public TypeInfoProvider DTMTypeInfo { get; private set; }

        public Icon DeviceIcon { get; set; }

        public ICustomAttributes CustomAttributes { get; private set; }

        /// <summary>The DTM's instance data (its parameter set), exported and saved with the project.</summary>
        public string DataSet { get; set; }

        /// <summary>The function whose user interface is open, or null.</summary>
        public int? OpenFunctionId { get; set; }

        public IDTMProxy OpenDTM()
        {
            return new DTMProxy(this, _list);
        }
    }
}
