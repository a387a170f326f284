// Stand-in for the container's image id: names a catalogue bitmap of a device type. Stored with the
// bitmaps, so it is serializable and compares by value.
using System;

namespace OEMFDTContainer.Runtime.Callbacks
{
    [Serializable]
    public class FdtImageId
    {
        public FdtImageId(Guid typeInfoId, string id)
        {
            TypeInfoId = typeInfoId;
            Id = id;
        }

        public Guid TypeInfoId { get; private set; }
        public string Id { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as FdtImageId;
            return other != null && other.TypeInfoId == TypeInfoId && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return TypeInfoId.GetHashCode() ^ (Id == null ? 0 : Id.GetHashCode());
        }
    }
}
