/*
 * Drives the network tree control on a project built from Host's catalogue. Net owns a shown form
 * with the view, a project saved to a temp file and a recording Gui, and adds DTMs through the
 * control by type ID and a backslash-separated tree path. Each test builds the CBX adapter with
 * the monitor below it inside Host.Run, answering the channel-selection dialog with OK, then acts
 * through the control's public calls, its context menu or, for label editing, a private handler
 * reached by reflection, and checks node texts and the project's DTM list.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using Xunit;

namespace OEMFDTContainer.Controls.Tests
{
    /// <summary>The network tree in a shown form, on a project of the container stand-in.</summary>
    internal class Net
    {
        public readonly DTMCatalog Catalog = Host.Catalog();
        public readonly Gui Gui = new Gui();
        public readonly Form Form = new Form { Width = 420, Height = 500, Text = "Network" };
        public readonly NetworkViewControl View = new NetworkViewControl { Dock = DockStyle.Fill };
        public FrameProject Project;

        public Net()
        {
            // Path.GetTempFileName creates an empty file and returns its path;
            // SavesAndReopensTheProject reopens the saved project from it.
            Project = new FrameProject(Catalog, Path.GetTempFileName());
            Form.Controls.Add(View);
            Form.Show();
            // The environment carries the recording Gui, so the view's message texts, such as the
            // removal confirmation, end up in Gui.Messages.
            View.OpenProject(new FrameEnvironment(Gui, null), Project, new RuntimeFrame(Catalog), string.Empty);
        }

        /// <summary>
        /// Single throws if the view holds no TreeView or more than one.
        /// </summary>
        public TreeView Tree => View.Controls.OfType<TreeView>().Single();

        public INetworkViewControl Control => View;

        /// <summary>
        /// The root node; its children are the top-level DTMs.
        /// </summary>
        public TreeNode Root => Tree.Nodes[0];

        public IDTMListItem Add(string typeId, string parentPath)
        {
            Control.AddDTM(TypeInfoProvider.Create(Catalog.DeviceTypes.First(d => d.Id == typeId)), parentPath);
            // Relies on AddDTM appending the new DTM at the end of the project's list.
            return Project.DTMs.Last();
        }

        /// <summary>CBX at the top, the monitor on its channel (the channel dialog is answered with OK).</summary>
        public Net WithCbxAndMonitor()
        {
            // Path "0" is the root and "0\\0" its first child, the adapter, so the monitor goes
            // under the adapter; that addition opens the channel dialog that OkOnChannelDialog
            // answers.
            Add("cbx", "0");
            Add("tm", "0\\0");
            return this;
        }

        public void Select(TreeNode node)
        {
            Tree.SelectedNode = node;
        }

        public void ClickMenu(string text)
        {
            // Items are matched by their text; First throws if none matches.
            Tree.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick();
        }

        public static void Pump(Func<bool> done)
        {
            // Runs the message loop for at most 100 rounds of 10 ms, about one second, stopping
            // once done is true; it never fails by itself, so the asserts after it do.
            for (int i = 0; i < 100 && !done(); i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }

    public class NetworkViewTests
    {
        private static void OkOnChannelDialog(Form form)
        {
            // Any other modal form stays open until Host.Run's timer closes it after about five
            // seconds and fails the test.
            if (form is DTMChannelSelectionDialog)
            {
                Host.Click(form, "btnOK");
            }
        }

        [Fact]
        public void AddsDtmsOnAChosenChannel()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                TreeNode cbx = net.Root.Nodes[0];
                // The trailing asterisk is expected while the DTM is unsaved;
                // SavesAndReopensTheProject expects it gone after saving.
                Assert.Equal("CBX Adapter - CBX Adapter*", cbx.Text);
                Assert.Equal("[Channel1] - Temperature Monitor - Temperature Monitor*", cbx.Nodes[0].Text);
                Assert.Equal(2, net.Project.DTMs.Count());
            }, OkOnChannelDialog);
        }

        [Fact]
        public void TagEditGoesToTheDtmAndTheLabel()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                TreeNode monitor = net.Root.Nodes[0].Nodes[0];
                // The label-edit handler is private, so it is invoked by reflection with the tree
                // as sender and the new label.
                typeof(NetworkViewControl).GetMethod("networkView_AfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(net.View, new object[] { net.Tree, new NodeLabelEditEventArgs(monitor, "TT-101") });
                // The label may be updated only by later messages, so the loop pumps until the
                // text shows the new tag.
                Net.Pump(() => monitor.Text.Contains("TT-101"));
                Assert.Equal("TT-101", net.Project.DTMs.Last().TAG);
                Assert.Equal("[Channel1] - Temperature Monitor - TT-101*", monitor.Text);
            }, OkOnChannelDialog);
        }

        [Fact]
        public void RemovesADtmAfterConfirmation()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                // Path 0\\0\\0 runs root, adapter, its first child, naming the monitor; the
                // confirmation text must reach Gui, whose answer lets the removal proceed.
                net.Control.RemoveDTM("0\\0\\0");
                Assert.Empty(net.Root.Nodes[0].Nodes);
                Assert.Single(net.Project.DTMs);
                Assert.Contains(UtilityManager.LoadString("NetworkViewControl_ConfirmRemoval"), net.Gui.Messages);
            }, OkOnChannelDialog);
        }

        [Fact]
        public void CopiesCutsAndPastesThroughTheClipboard()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                TreeNode cbx = net.Root.Nodes[0];
                // Copying the monitor and pasting on the adapter gives it a second child and the
                // project a third DTM.
                net.Select(cbx.Nodes[0]);
                net.View.CopyDeviceToClipboard();
                net.Select(cbx);
                Assert.True(net.View.ValidateClipboardDataForPaste());
                net.View.PasteDeviceFromClipboard();
                Assert.Equal(2, cbx.Nodes.Count);
                Assert.Equal(3, net.Project.DTMs.Count());

                // Cutting the pasted copy removes it from both tree and project, leaving two DTMs.
                net.Select(cbx.Nodes[1]);
                net.View.CutDeviceToClipboard();
                Assert.Single(cbx.Nodes);
                Assert.Equal(2, net.Project.DTMs.Count());
            }, OkOnChannelDialog);
        }

        [Fact]
        public void GoesOnlineLoadsWithProgressAndGoesOffline()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                TreeNode monitor = net.Root.Nodes[0].Nodes[0];
                net.Select(monitor);
                net.ClickMenu("Connect");
                // Connect shows the online DTM's node in bold.
                Assert.True(monitor.NodeFont.Bold);

                string during = null;
                // Only the first progress event sets during, so the assert sees the "(0%)" suffix
                // shown while loading, and the next one checks the suffix is removed afterwards.
                net.Project.DTMs.Events.DTMProgress += (s, id, p, m, show) => during = during ?? monitor.Text;
                net.Select(monitor);
                net.ClickMenu("Load from device");
                Assert.Equal("[Channel1] - Temperature Monitor - Temperature Monitor (0%)*", during);
                Assert.Equal("[Channel1] - Temperature Monitor - Temperature Monitor*", monitor.Text);
                net.ClickMenu("Store to device");

                net.ClickMenu("Disconnect");
                // Disconnect clears the bold font and leaves the DTM offline.
                Assert.False(monitor.NodeFont.Bold);
                Assert.Equal(DTMStateEnum.csOffline, net.Project.DTMs.Last().DTMState);
            }, OkOnChannelDialog);
        }

        [Fact]
        public void NodeMenuShowsTheStatesOfTheSelectedDtm()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                net.Select(net.Root.Nodes[0].Nodes[0]);
                net.ClickMenu("Connect");
                // Items are looked up anew for each check, after the latest menu click.
                Func<string, MenuItem> item = text => net.Tree.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text);
                Assert.False(item("Connect").Enabled);
                Assert.True(item("Disconnect").Enabled);
                net.ClickMenu("Disconnect");
                Assert.True(item("Connect").Enabled);
                Assert.False(item("Disconnect").Enabled);
            }, OkOnChannelDialog);
        }

        [Fact]
        public void SavesAndReopensTheProject()
        {
            Host.Run(() =>
            {
                var net = new Net().WithCbxAndMonitor();
                // Saving clears the unsaved asterisk from the node text.
                net.View.SaveProject(true);
                Assert.Equal("CBX Adapter - CBX Adapter", net.Root.Nodes[0].Text);

                FrameProject reopened = FrameProject.Open(net.Catalog, net.Project.Path);
                // Opening the reopened project in the same view is expected to close the project
                // it showed before.
                net.View.OpenProject(new FrameEnvironment(net.Gui, null), reopened, new RuntimeFrame(net.Catalog), string.Empty);
                Assert.True(net.Project.IsClosed);
                Assert.Equal("[Channel1] - Temperature Monitor - Temperature Monitor", net.Root.Nodes[0].Nodes[0].Text);
            }, OkOnChannelDialog);
        }
    }
}
