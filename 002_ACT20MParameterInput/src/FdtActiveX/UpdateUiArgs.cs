/*
 * Immutable pair given to UpdateUi: a numeric reason code that selects the handling, and an
 * untyped payload.
 */
namespace ACT20MParameterInput.FdtActiveX
{
    public class UpdateUiArgs
    {
        public UpdateUiArgs(int reason, object details)
        {
            Reason = reason;
            Details = details;
        }


        public object Details { get; private set; }

        public int Reason { get; private set; }
    }
}
