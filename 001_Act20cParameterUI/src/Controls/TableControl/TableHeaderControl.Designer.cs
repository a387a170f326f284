namespace Act20cParameterUI.Controls.TableControl
{
    using System.Windows.Forms;
    using static Act20cParameterUI.Resources;

    public partial class TableHeaderControl
    {
        public void SetTooltipForFailureIcon(string tooltip)
        {
            this.SetTooltip(this.pictureBox1, tooltip);
        }
        
        public void SetTooltipForCheckFunctionIcon(string tooltip)
        {
            this.SetTooltip(this.pictureBox2, tooltip);
        }

        public void SetTooltipForMaintenanceIcon(string tooltip)
        {
            this.SetTooltip(this.pictureBox3, tooltip);
        }

        public void SetTooltipForOutOfSpecificationIcon(string tooltip)
        {
            this.SetTooltip(this.pictureBox4, tooltip);
        }

        public void SetTooltipForDiagnosisPassivIcon(string tooltip)
        {
            this.SetTooltip(this.pictureBox5, tooltip);
        }
    }
}
