/*
 * Exposes a wrapped IApplicationSpecificActions object through the same interface, routing each
 * member through InfrastructureService helpers: the property read goes through a property
 * interactor, the action call through a synchronous call interactor, and the wrapped object's
 * change event is re-raised to this class's subscribers through an event interactor.
 * AddEventHandlers and RemoveEventHandlers attach and detach that forwarding handler.
 */
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class ApplicationSpecificActionsInteractor : Interactor<IApplicationSpecificActions>, IApplicationSpecificActions
	{
		#region IApplicationSpecificActions Members

		public FdtList<ApplicationSpecificActionItem> ApplicationSpecificActionItemSet
		{
			get
			{
				// The getter is passed as a lambda, so the wrapped property is read only when the
				// property interactor calls it; a new interactor is created on every read.
				return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<FdtList<ApplicationSpecificActionItem>>("ApplicationSpecificActionItemSet", () => WrappedObject.ApplicationSpecificActionItemSet);
			}
		}

		public void InvokeApplicationSpecificAction(int actionId)
		{
			InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<int>(WrappedObject.InvokeApplicationSpecificAction, actionId);
		}

		public event ApplicationSpecificActionHandler ApplicationSpecificActionItemSetChanged;

		#endregion

		#region Interactor methods
		protected override void AddEventHandlers()
		{
			WrappedObject.ApplicationSpecificActionItemSetChanged += new ApplicationSpecificActionHandler(InvokeApplicationSpecificActionItemSetChanged);
		}

		protected override void RemoveEventHandlers()
		{
			// A fresh delegate instance still detaches the one added in AddEventHandlers, because
			// delegates compare equal when their target and method match.
			WrappedObject.ApplicationSpecificActionItemSetChanged -= new ApplicationSpecificActionHandler(InvokeApplicationSpecificActionItemSetChanged);
		}

		private void InvokeApplicationSpecificActionItemSetChanged(FdtList<ApplicationSpecificActionItem> newActionItemSet)
		{
			InfrastructureService.CreateEventInteractor(this).EventInvoke<FdtList<ApplicationSpecificActionItem>>("ApplicationSpecificActionItemSetChanged", ApplicationSpecificActionItemSetChanged, newActionItemSet);
		}

		#endregion
	}
}
