// Stand-in for the container's catalogue icon: an icon of a device type, named by an id.
using System;
using System.Drawing;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public class DTMCatalogIcon
    {
        public DTMCatalogIcon(Guid typeInfoId, string id, Icon icon)
        {
            TypeInfoId = typeInfoId;
            Id = id;
            Icon = icon;
        }

        public Guid TypeInfoId { get; private set; }
        public string Id { get; private set; }
        public Icon Icon { get; private set; }
    }
}
