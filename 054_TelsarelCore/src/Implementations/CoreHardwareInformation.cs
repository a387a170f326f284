using Cynorix.Dtm;

namespace Telsarel.Core.Implementations
{
    public partial class CoreHardwareInformation : IHardwareInformation
    {
    }
}
