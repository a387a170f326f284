using System.Collections.Generic;
using System.Windows.Forms;
using Firmware_Loader.Properties;

namespace Firmware_Loader.UIs
{
    /// <summary>
    /// Lets the user pick one of several CBX-200 ports. Closing the dialog without OK leaves
    /// SelectedPort at the NoConnection marker, so no port is opened.
    /// </summary>
    public partial class PortSelection
        : Form
    {
        public PortSelection(List<string> ports)
        {
            InitializeComponent();
            SelectedPort = Resources.NoConnection;
            LabelText.Text = Resources.ManyCBXPortsText;
            ComboPorts.Items.AddRange(ports.ToArray());
            if(ComboPorts.Items.Count > 0)
                ComboPorts.SelectedIndex = 0;
        }

        public string SelectedPort { get; private set; }

        private void ButtonOk_Click(object sender, System.EventArgs e)
        {
            if(ComboPorts.SelectedItem != null)
                SelectedPort = (string)ComboPorts.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
