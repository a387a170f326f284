using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Raises an event of an interactor for an event of its wrapped object. The handlers run on the job
    /// handler's dispatch thread, not on the thread of the wrapped object.
    /// </summary>
    internal interface IEventInteractor
    {
        void EventInvoke(string eventName, Delegate eventHandlers);

        void EventInvoke<T1>(string eventName, Delegate eventHandlers, T1 arg1);

        void EventInvoke<T1, T2>(string eventName, Delegate eventHandlers, T1 arg1, T2 arg2);

        void EventInvoke<T1, T2, T3>(string eventName, Delegate eventHandlers, T1 arg1, T2 arg2, T3 arg3);
    }
}
