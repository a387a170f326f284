/*
 * Declares an empty public class with no members.
 */
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;

namespace Telsarel.Core.Interfaces
{
    public class ICoreCommunicationHandler
    {        
    }
}
