using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Dtm.StandardActions
    /// </summary>
    internal class StandardActionsInteractor : Interactor<IStandardActions>, IStandardActions

    {
# region IStandardActions Members

        /// <summary>
        /// Occurs when the set of standard actions for this device has changed.
        /// </summary>
        public event StandardActionItemSetChangedHandler StandardActionItemSetChanged;

        /// <summary>
        /// Gets the actual standard actions for this device.<br></br>
        /// </summary>
        public FdtList<StandardActionItem> ActionItemSet 
        {
            get
            {
                // The property name string identifies this read to the property interactor. The
                // lambda defers the read of the wrapped object's action list.
                return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "ActionItemSet", () => WrappedObject.ActionItemSet);
            }
        }

        /// <summary>
        /// Invokes the execution of standard action of this device.
        /// </summary>
        /// <param name="action">The standard action to be executed.</param>
        public void InvokeStandardAction(StandardActionId action) 
        {
           InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.InvokeStandardAction, action);
        }
        # endregion

#region Interactor overrides

        /// <summary>
        /// This method is called during the construction of the interactor.
        /// Here the interactor must add the required event handlers of the wrapped object.
        /// </summary>
        protected override void AddEventHandlers() 
        {
            // The handler is attached to the wrapped object here and detached in
            // RemoveEventHandlers. Detaching works only because delegates made from the same
            // method on the same instance compare equal.
            WrappedObject.StandardActionItemSetChanged += new StandardActionItemSetChangedHandler(InvokeStandardActionItemSetChanged);
        }

        /// <summary>
        /// This method is called before the interactor is finalized.
        /// Here the interactor must remove the previously added event handlers of the wrapped object.
        /// </summary>
        protected override void RemoveEventHandlers() 
        {
            WrappedObject.StandardActionItemSetChanged -= new StandardActionItemSetChangedHandler(InvokeStandardActionItemSetChanged);
        }
        #endregion
        #region event invocation methods

        /// <summary>
        /// Invokes the StandardActionItemSetChanged event.
        /// </summary>
        /// <param name="newActionItemSet">New actions for this device.</param>
        private void InvokeStandardActionItemSetChanged(FdtList<StandardActionItem> newActionItemSet)
        {
            // The event is raised through the event interactor under its own name, not invoked
            // directly. The current delegate is passed even when nobody has subscribed and it is
            // null.
            InfrastructureService.CreateEventInteractor( this ).EventInvoke( "StandardActionItemSetChanged", StandardActionItemSetChanged, newActionItemSet);
        }

 
        #endregion
   }
}
