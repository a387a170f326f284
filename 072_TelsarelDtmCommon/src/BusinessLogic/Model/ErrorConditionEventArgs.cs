using System;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Tells the subscribers of <see cref="IEventAggregator.ErrorStateChanged"/> whether the DTM is in an error state, and why.
    /// </summary>
    public class ErrorConditionEventArgs : EventArgs
    {
        public ErrorConditionEventArgs(bool isInErrorState, string errorDescription)
        {
            this.ErrorDescription = errorDescription;
            this.IsInErrorState = isInErrorState;
        }

        public string ErrorDescription { get; private set; }

        public bool IsInErrorState { get; private set; }
    }
}
