/*
 * Holds a getter and calls it on every read of WrappedObject, so derived wrappers never cache the
 * wrapped object and always see the getter's current result.
 */
using System;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class LazyWrapper<TWrapped>
    {
        private readonly Func<TWrapped> _getter;

        public LazyWrapper(Func<TWrapped> getter)
        {
            _getter = getter;
        }

        protected TWrapped WrappedObject => _getter.Invoke();
    }
}
