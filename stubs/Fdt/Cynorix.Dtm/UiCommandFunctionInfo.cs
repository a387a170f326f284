// Stand-in for the FDT 2 standard's UiCommandFunctionInfo: a user interface function of kind Command.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class UiCommandFunctionInfo : UiFunctionInfo
    {
    }
}
