/*
 * Supplies ToAsync extension methods that wrap a DTM component or a user-interface function
 * component in an async wrapper object.
 */
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers;
using IDtmComponent = Cynorix.Dtm.CommonComponent.Contract.IDtmComponent;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public static class FactoryExtension
    {
        /// <summary>
        /// Each call creates a new wrapper; nothing is cached or shared between calls.
        /// </summary>
        public static IDtmComponentAsync ToAsync(this IDtmComponent dtmComponent)
        {
            return new DtmComponentAsync(dtmComponent);
        }

        public static IUserInterfaceFunctionComponentAsync ToAsync(this IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            return new UserInterfaceFunctionComponentAsync(userInterfaceFunctionComponent);
        }

    }
}
