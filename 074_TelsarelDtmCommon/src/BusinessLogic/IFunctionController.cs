/*
 * Contract with a single call that updates functions.
 */
namespace Telsarel.Dtm.Common.BusinessLogic
{
    public interface IFunctionController
    {
        void UpdateFunctions();
    }
}
