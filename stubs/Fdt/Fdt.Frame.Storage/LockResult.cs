// Stand-in for Fdt.Frame.Storage.LockResult, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame.Storage
{
    [DataContract]
    public class LockResult : FdtDatatype<LockResult>
    {
        public LockResult(bool isLocked)
        {
            IsLocked = isLocked;
        }

        [DataMember]
        public bool IsLocked { get; private set; }
        [DataMember]
        public string Message { get; set; }
        public LockResult(bool isLocked, string message = null)
        {
            IsLocked = isLocked;
            Message = message;
        }
    }
}
