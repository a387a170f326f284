// Stand-in for the FDT 2 standard's UiFunction: a user interface function item offered by a DTM.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class UiFunction : ExecutableFunction
    {
        public UiFunction()
        {
        }

        public UiFunction(int functionId, string label, bool enabled, bool hidden)
            : base(functionId, label, enabled, hidden)
        {
        }
    }
}
