// Stands in for the container's IDTMList: the DTM instances of a project, by DTM id.
using System.Collections.Generic;
using Fdt.Frame.ImportExport;

namespace OEMFDTContainer.Runtime
{
    public interface IDTMList : IEnumerable<IDTMListItem>
    {
        IDTMListItem this[string dtmId] { get; }

        DTMListEvents Events { get; }

        IDTMListItem AddDtm(TypeInfoProvider typeInfo);

        IDTMListItem ImportDTM(DtmNode dtmNode);

        DtmNode ExportDTM(string dtmId);

        void RemoveDTM(string dtmId, bool force);

        TypeInfoProvider GetTypeInfoProvider(DtmNode dtmNode);
    }
}
