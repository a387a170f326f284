// Stand-in for Cynorix.Dtm.Functions.StandardActionItem, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public class StandardActionItem
    {
        public StandardActionItem(bool enabled, StandardActionId actionId)
        {
            Enabled = enabled;
            ActionId = actionId;
        }

        public StandardActionId ActionId { get; private set; }
        public bool Enabled { get; private set; }
    }
}
