/*
 * Layout entry of an IP address control, which adds nothing to the inherited parameter-control
 * fields.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtIpAddressControlInfo : FdtParameterControlInfo
    {

    }
}
