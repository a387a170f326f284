/*
 * Caller-facing set-changed event. The first add subscribes RaiseStandardActionItemSetChanged to
 * the marshaller's event, and the remove that empties the local delegate unsubscribes it. One
 * marshaller subscription is kept while any local handler exists.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class StandardActionsProxy
    {
        public event StandardActionItemSetChangedHandler StandardActionItemSetChanged
        {
            add
            {
                if (this._standardActionItemSetChangedHandler == null)
                {
                    this.Marshaller.StandardActionItemSetChanged += new StandardActionItemSetChangedHandlerRemoteable(this.RaiseStandardActionItemSetChanged);
                }
                _standardActionItemSetChangedHandler += value;
            }
            remove
            {
                _standardActionItemSetChangedHandler -= value;
                if (this._standardActionItemSetChangedHandler == null)
                {
                    this.Marshaller.StandardActionItemSetChanged -= new StandardActionItemSetChangedHandlerRemoteable(this.RaiseStandardActionItemSetChanged);
                }
            }
        }
    }
}
