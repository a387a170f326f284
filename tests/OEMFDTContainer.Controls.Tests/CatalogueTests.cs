/*
 * Checks three catalogue views against the three-entry catalogue from Host.Catalog: a device-type
 * list filtered through a query combo box, a protocol query tree, and the selection dialog that
 * offers types for a given parent DTM. All UI work runs inside Host.Run on its own STA thread.
 * Shown docks a control into a visible form, and Listed reads the item texts of a named ListView
 * found anywhere below a control.
 */
using System.Linq;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using Xunit;

namespace OEMFDTContainer.Controls.Tests
{
    public class CatalogueTests
    {
        private static string[] Listed(Control control, string listName)
        {
            // Single throws unless exactly one control of that name exists in the whole subtree,
            // so a renamed or duplicated list fails here.
            var list = (ListView)control.Controls.Find(listName, true).Single();
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static Form Shown(Control control)
        {
            var form = new Form { Width = 640, Height = 420, Text = "Catalogue" };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        [Fact]
        public void CatalogCtrlListsADeviceOfBothProtocolListsOnce()
        {
            Host.Run(() =>
            {
                var ctrl = new DTMCatalogCtrl();
                Shown(ctrl);
                ctrl.SetDataControl(Host.Catalog(), null, null);
                ctrl.FillQueryType();
                ((ComboBox)ctrl.Controls.Find("m_comboBoxQuery", true).Single()).SelectedIndex = 3;
                Assert.Equal(new[] { "Modbus Gateway", "Temperature Monitor", "CBX Adapter" }, Listed(ctrl, "m_listViewDeviceType"));
            });
        }

        [Fact]
        public void QueryTreeListsTheDevicesOfAProtocol()
        {
            Host.Run(() =>
            {
                var ctrl = new QueryTreeCatalogueCtrl();
                IDTMCatalogueControl catalogue = ctrl;
                catalogue.Initialise();
                catalogue.SetDtmCatalogue(Host.Catalog());
                Shown(ctrl);
                var tree = (TreeView)ctrl.Controls.Find("m_queryTree", true).Single();
                // The first child of the fourth top node is expected to be the Modbus protocol;
                // the expected result list is alphabetical, and the selected device is its first
                // entry.
                tree.SelectedNode = tree.Nodes[3].Nodes[0];
                Assert.Equal("Modbus", tree.SelectedNode.Text);
                Assert.Equal(new[] { "CBX Adapter", "Modbus Gateway", "Temperature Monitor" }, Listed(ctrl, "m_queryResultList"));
                Assert.Equal("CBX Adapter", catalogue.GetCurrentlySelectedDevice().Name);
            });
        }

        [Fact]
        public void SelectionDialogOffersWhatFitsTheParentsProtocols()
        {
            DTMCatalog catalog = Host.Catalog();
            var project = new FrameProject(catalog, null);
            // DeviceTypes[0] is the CBX adapter; adding it to a project with no path gives the
            // second dialog a parent item.
            IDTMListItem cbx = project.DTMs.AddDtm(TypeInfoProvider.Create(catalog.DeviceTypes[0]));
            Host.Run(() =>
            {
                var top = new DTMSelectionDialog(catalog);
                // With no parent only the adapter, the one entry that requires no protocol, is
                // offered; below the adapter the two entries that require Modbus are offered.
                Assert.Equal(new[] { "CBX Adapter" }, Listed(top, "m_dtmListView"));

                var below = new DTMSelectionDialog(catalog, cbx);
                Assert.Equal(new[] { "Modbus Gateway", "Temperature Monitor" }, Listed(below, "m_dtmListView"));
                // ShowDialog blocks until the answer callback, called from Host.Run's timer,
                // clicks btnOK; the selection is expected to be the first listed entry.
                Assert.Equal(DialogResult.OK, below.ShowDialog(new Gui(), null));
                Assert.Equal("Modbus Gateway", below.SelectedDevice.Name);
            }, form => Host.Click(form, "btnOK"));
        }
    }
}
