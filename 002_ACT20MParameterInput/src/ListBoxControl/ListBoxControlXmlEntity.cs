/*
 * Names the combo-box layout entry used for list-box controls.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.ListBoxControl
{
    public class ListBoxControlXmlEntity : FdtComboBoxControlInfo
    {
    }
}
