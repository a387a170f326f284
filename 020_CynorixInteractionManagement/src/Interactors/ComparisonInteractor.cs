/*
 * Wraps an IComparison object so that its two asynchronous comparisons, device data and instance
 * data, run through async call interactors from InfrastructureService. Each Begin method creates
 * an interactor, starts the wrapped Begin call through it and returns that interactor as the
 * IAsyncResult. Callers must hand this same object back to the matching Cancel or End method. No
 * events are forwarded, so the event hook overrides are empty.
 */
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using Cynorix.InteractionManagement.Interactors;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class ComparisonInteractor : Interactor<IComparison>, IComparison
	{
		#region IComparison Members

		public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			interactor.BeginXyzPa(WrappedObject.BeginDeviceDataCompare, progress, callback, asyncState);
			// The caller receives the interactor itself, not a result object produced by the
			// wrapped comparison.
			return interactor;
		}

		public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			interactor.BeginXyzPa<IDataset>(WrappedObject.BeginInstanceDataCompare, datasetToCompare, progress, callback, asyncState);
			return interactor;
		}

		public void CancelDeviceDataCompare(IAsyncResult asyncResult)
		{
			CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelDeviceDataCompare);
		}

		public void CancelInstanceDataCompare(IAsyncResult asyncResult)
		{
			CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelInstanceDataCompare);
		}

		public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);
			var result = interactor.EndXyz<ComparisonResult>(WrappedObject.EndDeviceDataCompare);
			// Dispose comes after EndXyz so that the result is taken before the interactor is
			// released. The instance data path follows the same order.
			interactor.Dispose();
			return result;
		}

		public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);
			var result = interactor.EndXyz<ComparisonResult>(WrappedObject.EndInstanceDataCompare);
			interactor.Dispose();
			return result;
		}

		#endregion

		#region Interactor methods
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
		#endregion
	}
}
