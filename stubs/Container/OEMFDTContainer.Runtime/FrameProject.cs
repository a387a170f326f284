// Stand-in for an open project: its DTMs, topology and attributes, saved to and opened from an XML file
// (each DTM as an exported DtmNode with its parent and channel, then the project attributes).
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using Cynorix.Dtm;
using Fdt.Frame.ImportExport;

namespace OEMFDTContainer.Runtime
{
    public class FrameProject : IFrameProject
    {
        private static readonly DataContractSerializer NodeSerializer = new DataContractSerializer(typeof(DtmNode),
            new[] { typeof(Fdt1DtmNode), typeof(Fdt2DtmNode), typeof(DeviceTypeInfo), typeof(ModuleTypeInfo), typeof(BlockTypeInfo) });

        private readonly DTMList _dtms;
        private readonly Topology _topology;
        private readonly CustomAttributes _attributes = new CustomAttributes();

        public FrameProject(DTMCatalog catalog, string path)
        {
            Path = path;
            _dtms = new DTMList(catalog);
            _topology = new Topology(_dtms);
            DataAccessMode = DataAccessModeEnum.dataModeReadWrite;
        }

        public string Path { get; private set; }

        public bool IsClosed { get; private set; }

        public IDTMList DTMs
        {
            get { return _dtms; }
        }

        public ITopology Topology
        {
            get { return _topology; }
        }

        public ICustomAttributes CustomAttributes
        {
            get { return _attributes; }
        }

        public DataAccessModeEnum DataAccessMode { get; private set; }

        public FrameProjectEvents Events { get; } = new FrameProjectEvents();

        public static FrameProject Open(DTMCatalog catalog, string path)
        {
            var project = new FrameProject(catalog, path);
            XElement root = XElement.Load(path);
            foreach (XElement dtm in root.Elements("Dtm"))
            {
                DtmNode node;
                using (XmlReader reader = dtm.Elements().First().CreateReader())
                {
                    node = (DtmNode)NodeSerializer.ReadObject(reader);
                }
                DTMListItem item = project._dtms.Add((string)dtm.Attribute("id"), project._dtms.GetTypeInfoProvider(node));
                item.TAG = node.Tag;
                item.DataSet = node.DataSet;
                project._topology.AddDTM(item.DTMID, (string)dtm.Attribute("parent"), (string)dtm.Attribute("channel"), false);
            }
            foreach (XElement attribute in root.Elements("Attribute"))
            {
                project._attributes[(string)attribute.Attribute("name")] = attribute.Value;
            }
            return project;
        }

        public void SaveProject(bool saveAll)
        {
            var root = new XElement("Project");
            foreach (ITopologyNode node in _topology.RootNodes)
            {
                AddDtm(root, node, null);
            }
            foreach (var attribute in _attributes.Values)
            {
                root.Add(new XElement("Attribute", new XAttribute("name", attribute.Key), attribute.Value));
            }
            root.Save(Path);
        }

        /// <summary>Closes the project; DTMs still connected or busy refuse unless forced.</summary>
        public void DisposeRequest(bool force)
        {
            if (!force && _dtms.Any(d => d.DTMState >= DTMStateEnum.csOnline))
            {
                throw new InvalidOperationException("DTMs are still connected.");
            }
            IsClosed = true;
        }

        private void AddDtm(XElement root, ITopologyNode node, string parentId)
        {
            var element = new XElement("Dtm", new XAttribute("id", node.NodeID));
            if (parentId != null)
            {
                element.Add(new XAttribute("parent", parentId), new XAttribute("channel", ((IDTMTopologyNode)node).GetCommChannelID(parentId) ?? string.Empty));
            }
            var data = new XDocument();
            using (XmlWriter writer = data.CreateWriter())
            {
                NodeSerializer.WriteObject(writer, _dtms.ExportDTM(node.NodeID));
            }
            element.Add(data.Root);
            root.Add(element);
            foreach (ITopologyNode child in node.ChildNodes)
            {
                AddDtm(root, child, node.NodeID);
            }
        }
    }
}
