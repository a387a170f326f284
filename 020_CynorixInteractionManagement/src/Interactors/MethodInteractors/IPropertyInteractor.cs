using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Reads or writes a property of a wrapped object on the calling thread and logs it.
    /// </summary>
    internal interface IPropertyInteractor
    {
        T PropertyGet<T>(string propertyName, Func<T> getter);

        void PropertySet<T>(string propertyName, Action<T> setter, T value);
    }
}
