/*
 * Puts a DTM user-interface control into a visible form, initialises it with a function call for
 * one function id, and then drives it as a user would. The user actions are opening navigation
 * pages, typing into text boxes and pressing buttons. Every action ends with Pump, which lets the
 * DTM's posted replies and the controls' own messages run before the test checks anything. Dispose
 * releases the view through PrepareToRelease before the form goes away.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Jigfdt.Fdt100;

namespace Act20cParameterUI.Tests
{
    /// <summary>Hosts a DTM user interface the way an FDT frame does: form, Init, show, release.</summary>
    public sealed class Frame : IDisposable
    {
        public readonly Form Form = new Form { Width = 1000, Height = 800 };
        public readonly Control View;

        public Frame(Control view, IDtm dtm, string functionId)
        {
            View = view;
            View.Dock = DockStyle.Fill;
            Form.Controls.Add(View);
            // The form is shown before Init, so the view is created and visible when it starts
            // talking to the DTM.
            Form.Show();
            // The function id is inserted into the XML as is, so it must not contain quotes or
            // markup.
            string call = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\">"
                + "<FDTFunctionCall func:functionId=\"" + functionId + "\"/></FDT>";
            // Init's result is kept for the tests to check; the form stays open whatever it
            // returns, until Dispose.
            Initialized = ((IDtmActiveXControl)View).Init("invoke-1", call, dtm);
            Pump();
        }

        public bool Initialized { get; private set; }

        /// <summary>Lets the DTM's replies and the controls' messages through.</summary>
        public static void Pump()
        {
            // Runs five rounds of DoEvents with a 10 ms sleep after each, about 50 ms in all;
            // anything posted later than that is not processed here.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches the whole control tree. First throws InvalidOperationException if no
            // control has that name and type.
            return View.Controls.Find(name, true).OfType<T>().First();
        }

        /// <summary>Selects the navigation node with this text, as a click would, and returns the page shown.</summary>
        public Control Open(string navigationText)
        {
            var tree = Find<TreeView>("NavigationTree");
            // Setting SelectedNode raises the tree's selection events as a click does. Matching is
            // by exact text over all nodes, depth first, and the first match wins.
            tree.SelectedNode = Nodes(tree.Nodes).First(n => n.Text == navigationText);
            Pump();
            // The page shown is taken to be the first control of the split container's second
            // panel.
            return Find<SplitContainer>("SplitContainer").Panel2.Controls[0];
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Depth-first pre-order: each child comes before its own descendants.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }

        public static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>Types into a text box and leaves it, as the user does.</summary>
        public static void Type(Control parent, string text)
        {
            var box = parent as TextBox ?? parent.Controls.OfType<TextBox>().First();
            box.Text = text;
            // OnLeave is protected on Control, so it is called through reflection to raise the
            // Leave handlers that react to the typed text.
            typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(box, new object[] { EventArgs.Empty });
            Pump();
        }

        public static string TextOf(Control parent)
        {
            return (parent as TextBox ?? parent.Controls.OfType<TextBox>().First()).Text;
        }

        public void Press(string button)
        {
            Find<Button>(button).PerformClick();
            Pump();
        }

        public void Dispose()
        {
            ((IDtmActiveXControl)View).PrepareToRelease();
            Form.Close();
            Form.Dispose();
        }
    }
}
