using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace ACT20MParameterInput.PR3114ParameterOutput
{
    // Base class for user controls, which replaces all TabControls by Panels. 
    // Since it is a user control, it can be placed visually into the parent form.

    public class UserControlWithPanels : UserControl
    {
        public UserControlWithPanels()
        {
        }

        protected Panel[] selectablePanels;
        protected ComboBox comboBox;

        // Here all tabPages are converted to comboBox entries and panels.
        // Creates a new Panel for every Tab in a TabControl, overlaps them all 
        // and assigns all controls on tab pages to panels. 
        // Hides the TabControl to gain performance.
        protected Panel[] ConvertTabPagesToStackedPanels(TabControl tabControl, ComboBox combo)
        {
            comboBox = combo;
            // Panel i belongs to combo item i; comboBox_SelectedIndexChanged relies on this
            // matching order.
            selectablePanels = new Panel[tabControl.TabPages.Count];

            comboBox.Items.Clear();
            IEnumerator myEnumerator = tabControl.TabPages.GetEnumerator();
            Control parentControl = tabControl.Parent;
            int index = 0;

            while(myEnumerator.MoveNext())
            {
                TabPage tab = (TabPage)myEnumerator.Current;
               
                comboBox.Items.Add(tab.Text);

                selectablePanels[index] = new Panel();
                // Each panel covers the whole tab control area, so all panels overlap and stay
                // visible until an item is selected.
                selectablePanels[index].Location = new Point(tabControl.Location.X + tab.Left, tabControl.Location.Y);
                selectablePanels[index].Size = tabControl.Size;
                
                // Panels go into the tab control's parent, so they remain shown after the tab
                // control is hidden.
                parentControl.Controls.Add(selectablePanels[index]);

                // Setting Parent removes the child from tab.Controls, so the count drops each
                // pass; always taking the last child avoids index shifts.
                while (tab.Controls.Count > 0)
                {
                    (tab.Controls[tab.Controls.Count - 1]).Parent = selectablePanels[index];
                }
                index++;
            }

            tabControl.Visible = false;  // hide the tab control for performance reasons

            if(comboBox != null)
            {
                comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            }


            return selectablePanels;
        }

        protected void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(selectablePanels != null)
            {
                for(int i=0; i < selectablePanels.Length; i++)
                {
                    // Only the panel matching SelectedIndex stays visible; an index of -1 hides
                    // them all.
                    selectablePanels[i].Visible = ( comboBox.SelectedIndex == i );
                }
                // Runs after visibility is updated, so overrides see the new panel shown.
                OnComboBoxSelectedIndexChanged();
            }
        }

        protected virtual void OnComboBoxSelectedIndexChanged()
        {
        }
    }
}
