using System;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Interactor wrapping an object of FDT interface <typeparamref name="T"/>. Derived classes implement
    /// the interface by routing each member through the call, property and event interactors.
    /// </summary>
    internal abstract class Interactor<T> : InteractorBase where T : class
    {
        private T _wrappedObject;
        private bool _initialized;

        public override string InterfaceName
        {
            get { return typeof(T).Name; }
        }

        protected T WrappedObject
        {
            get
            {
                if (!_initialized)
                {
                    throw new MemberAccessException(InteractionManagerResource.MemberAccessExceptionObjectNotInitialized);
                }

                if (IsTerminated)
                {
                    throw new InvalidOperationException(InteractionManagerResource.InvalidOperationExceptionCallingDtmAfterExecutingDispose);
                }

                return _wrappedObject;
            }
        }

        public void Initialize(T wrappedObject, IInfrastructureService infrastructureService, InteractorBase parent)
        {
            _wrappedObject = wrappedObject;
            InitializeBase(infrastructureService, parent);
            _initialized = true;

            if (wrappedObject != null)
            {
                AddEventHandlers();
            }
        }

        /// <summary>
        /// Returns an interactor for an FDT object of interface <typeparamref name="TChild"/> that a member of
        /// the wrapped object returned, with this interactor as parent; null stays null.
        /// </summary>
        protected TChild CreateChildInteractor<TChild>(TChild child) where TChild : class
        {
            if (child == null || child is InteractorBase)
            {
                return child;
            }

            return (TChild)(object)InteractorFactory.CreateInteractor(child, typeof(TChild), InfrastructureService, this);
        }

        protected override void OnTerminate()
        {
            if (_initialized && _wrappedObject != null && !IsTerminated)
            {
                RemoveEventHandlers();
            }
        }

        protected abstract void AddEventHandlers();

        protected abstract void RemoveEventHandlers();
    }
}
