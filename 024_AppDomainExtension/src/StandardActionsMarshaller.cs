/*
 * Exposes the set-changed event to remoteable subscribers. It hooks the real object's event on the
 * first add and unhooks it when a removal leaves no subscriber.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class StandardActionsMarshaller
    {
        public event StandardActionItemSetChangedHandlerRemoteable StandardActionItemSetChanged
        {
            add
            {
                if (this._standardActionItemSetChangedHandlerRemoteable == null)
                {
                    this.RealObject.StandardActionItemSetChanged += new StandardActionItemSetChangedHandler(this.RaiseStandardActionItemSetChanged);
                }
                _standardActionItemSetChangedHandlerRemoteable += value;
            }
            remove
            {
                _standardActionItemSetChangedHandlerRemoteable -= value;
                if (this._standardActionItemSetChangedHandlerRemoteable == null)
                {
                    // The fresh delegate matches the one added earlier, since delegates compare by
                    // target and method.
                    this.RealObject.StandardActionItemSetChanged -= new StandardActionItemSetChangedHandler(this.RaiseStandardActionItemSetChanged);
                }
            }
        }
    }
}
