// Stand-in for the FDT 2 standard's UiControlFunctionInfo: a user interface function of kind Control.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class UiControlFunctionInfo : UiFunctionInfo
    {
    }
}
