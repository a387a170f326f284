using Cynorix.Dtm;
using System;
using System.Linq;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;

namespace Telsarel.HartMasterGtwDtm.Dtm
{
    /// <summary>
    ///This class defines the management of child devices behind the communication DTM.
    ///The user will not need to modify it.
    /// </summary>
    public class ChildSubTopology : CoreHartChildSubTopology
    {
        public ChildSubTopology(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Gets a value indicating whether add child is valid or not.
        /// </summary>
        protected override bool ValidateAddChild(string channelId, TypeInfo typeInfo, Guid dtmSystemTag)
        {
            // The check runs before the child is added and rejects only when more than 4 already
            // sit on the channel, so a fifth is still accepted and at most five are allowed.
            if (ChildList.Count(childDtmInfo => childDtmInfo.ChannelId == channelId)> 4)
            {
                return false;
            }
            return true;
        }
    }
}
