using System;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Base of all interactors: the proxy objects the interaction manager hands out in place of a DTM
    /// object (or of a frame object handed to a DTM). Each has its own id and may have a parent: the
    /// interactor whose call returned or received it.
    /// </summary>
    internal abstract class InteractorBase
    {
        private bool _terminated;

        public uint InteractorId { get; private set; }

        public InteractorBase Parent { get; private set; }

        public uint RootInteractorId
        {
            get { return Parent == null ? InteractorId : Parent.RootInteractorId; }
        }

        /// <summary>Name of the FDT interface this interactor stands for.</summary>
        public abstract string InterfaceName { get; }

        internal IInfrastructureService InfrastructureService { get; private set; }

        /// <summary>True once this interactor or one of its parents was terminated (disposed).</summary>
        protected bool IsTerminated
        {
            get { return _terminated || (Parent != null && Parent.IsTerminated); }
        }

        protected void InitializeBase(IInfrastructureService infrastructureService, InteractorBase parent)
        {
            InfrastructureService = infrastructureService;
            Parent = parent;
            InteractorId = infrastructureService.GenerateInteractionId;
        }

        /// <summary>
        /// Returns the call interactor a Begin method of this interactor returned.
        /// </summary>
        protected IAsyncCallInteractor CheckAsyncResult(IAsyncResult asyncResult)
        {
            var callInteractor = asyncResult as IAsyncCallInteractor;
            if (callInteractor == null)
            {
                throw new ArgumentException(InteractionManagerResource.ArgumentExceptionProvidedIAsyncResultIsWrongType, "asyncResult");
            }

            return callInteractor;
        }

        /// <summary>
        /// Detaches the interactor from the wrapped object; later calls throw.
        /// </summary>
        internal void Terminate()
        {
            if (_terminated)
            {
                return;
            }

            OnTerminate();
            _terminated = true;
        }

        protected abstract void OnTerminate();
    }
}
