using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Fdt;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;

namespace Telsarel.Core.Implementations
{
    public partial class CoreCommandFunction : ICommandFunction
    {
    }
}
