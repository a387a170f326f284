using Cynorix.Dtm;
using Cynorix.Dtm.Functions;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Dtm.StaticFunctionInformation
    /// </summary>
    internal class StaticFunctionInformationInteractor : Interactor<IStaticFunctionInformation>, IStaticFunctionInformation

    {
# region IStaticFunctionInformation Members

        /// <summary>
        /// Get static functions of a PA tag using an enumeration visitor.
        /// </summary>
        /// <param name="type">Variable type to work on.</param>
        /// <returns>Static functions.</returns>
        public StaticFunctionInfo GetStaticFunctions(TypeInfo type) 
        {
            // The cast to InteractorBase selects the matching overload of
            // CreateSynchronousCallInteractor.
            return InfrastructureService.CreateSynchronousCallInteractor ( (InteractorBase)this).MethodCall (WrappedObject.GetStaticFunctions, type);
        }
        # endregion

#region Interactor overrides

        /// <summary>
        /// This method is called during the construction of the interactor.
        /// Here the interactor must add the required event handlers of the wrapped object.
        /// </summary>
        protected override void AddEventHandlers() 
        {
        }

        /// <summary>
        /// This method is called before the interactor is finalized.
        /// Here the interactor must remove the previously added event handlers of the wrapped object.
        /// </summary>
        protected override void RemoveEventHandlers() 
        {
        }
        #endregion
    }
}
