// Stand-in for the DTM instances of a project: adds them from catalogue types, exports them to and
// imports them from DtmNodes (a new instance with the node's tag and data), removes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fdt.Frame.ImportExport;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    public class DTMList : IDTMList
    {
        private readonly List<DTMListItem> _items = new List<DTMListItem>();
        private readonly DTMCatalog _catalog;
        private int _lastId;

        public DTMList(DTMCatalog catalog)
        {
            _catalog = catalog;
            Events = new DTMProxyEvents();
        }

        public DTMListEvents Events { get; private set; }

        public IDTMListItem this[string dtmId]
        {
            get { return _items.FirstOrDefault(i => i.DTMID == dtmId); }
        }

        public IDTMListItem AddDtm(TypeInfoProvider typeInfo)
        {
            return Add("DTM" + (++_lastId), typeInfo);
        }

        public DTMListItem Add(string dtmId, TypeInfoProvider typeInfo)
        {
            var item = new DTMListItem(this, dtmId, typeInfo);
            _items.Add(item);
            int number;
            if (dtmId.StartsWith("DTM") && int.TryParse(dtmId.Substring(3), out number))
            {
                _lastId = Math.Max(_lastId, number);
            }
            return item;
        }

        public IDTMListItem ImportDTM(DtmNode dtmNode)
        {
            var item = (DTMListItem)AddDtm(GetTypeInfoProvider(dtmNode));
            item.TAG = dtmNode.Tag;
            item.DataSet = dtmNode.DataSet;
            return item;
        }

        public DtmNode ExportDTM(string dtmId)
        {
            DTMListItem item = _items.First(i => i.DTMID == dtmId);
            DtmNode node;
            Fdt2TypeInfoProvider fdt2 = item.DTMTypeInfo as Fdt2TypeInfoProvider;
            if (fdt2 != null)
            {
                node = new Fdt2DtmNode { TypeInfo = fdt2.Fdt2TypeInfo };
            }
            else
            {
                node = new Fdt1DtmNode { ProgId = ((Fdt12xTypeInfoProvider)item.DTMTypeInfo).DtmProgId };
            }
            node.Tag = item.TAG;
            node.DataSet = item.DataSet;
            return node;
        }

        public void RemoveDTM(string dtmId, bool force)
        {
            DTMListItem item = _items.First(i => i.DTMID == dtmId);
            if (!force && item.DTMState >= DTMStateEnum.csOnline)
            {
                throw new InvalidOperationException("The DTM is connected.");
            }
            _items.Remove(item);
        }

        /// <summary>The catalogue type of an exported DTM: by ProgId (FDT 1.2) or by its type info (FDT 2).</summary>
        public TypeInfoProvider GetTypeInfoProvider(DtmNode dtmNode)
        {
            DeviceTypeInfoEntry entry;
            Fdt2DtmNode fdt2 = dtmNode as Fdt2DtmNode;
            if (fdt2 != null)
            {
                entry = _catalog.DeviceTypes.FirstOrDefault(d => d.TypeInfo != null && d.TypeInfo.GetType() == fdt2.TypeInfo.GetType()
                                                                 && d.TypeInfo.Descriptor == fdt2.TypeInfo.Descriptor);
            }
            else
            {
                entry = _catalog.DeviceTypes.FirstOrDefault(d => d.ProgId == ((Fdt1DtmNode)dtmNode).ProgId);
            }
            if (entry == null)
            {
                throw new InvalidOperationException("The DTM of the node is not installed.");
            }
            return TypeInfoProvider.Create(entry);
        }

        public IEnumerator<IDTMListItem> GetEnumerator()
        {
            return _items.Cast<IDTMListItem>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
