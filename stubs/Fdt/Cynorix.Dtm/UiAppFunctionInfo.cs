// Stand-in for the FDT 2 standard's UiAppFunctionInfo: a user interface function of kind App.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class UiAppFunctionInfo : UiFunctionInfo
    {
    }
}
