/*
 * Describes one function entry: its id, labels, offline/online availability, visibility and
 * required user level. GetFunctionId finds entries by ApplicationId.
 */
using Fdt;
using Fdt.UserInfo;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class FunctionItemInfo
    {
        /// <summary>
        /// Nullable, so an entry with no id never matches a concrete id.
        /// </summary>
        public ApplicationId? ApplicationId { get; set; }
        public bool AvailableOffline { get; set; }
        public bool AvailableOnline { get; set; }
        public string Descriptor { get; set; }
        public int FunctionId { get; set; }
        public bool IsCommandFunction { get; set; }
        public bool IsHidden { get; set; }
        public string Label { get; set; }
        public UserLevel UserLevel { get; set; }
    }
}
