namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This interface is used to check if the call of functions is possible and functions are valid
    /// </summary>
    public interface IFunctionController
    {
        /// <summary>
        /// This method checks the enabled state of on- and offline functions
        /// and updates it if necessary.
        /// </summary>
        void UpdateFunctions();
    }
}
