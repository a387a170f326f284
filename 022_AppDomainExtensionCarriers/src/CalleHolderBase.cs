namespace AppDomainExtension.Carriers
{
    /// <summary> A callee holder base. </summary>
    /// <seealso cref="T:AppDomainExtension.Carriers.CallerHolderBase"/>
    internal abstract class CalleHolderBase
    {
        private readonly CallerHolderBase _callerHolderBase;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="callerHolderBase"> The caller holder base. </param>
        protected CalleHolderBase(CallerHolderBase callerHolderBase)
        {
            _callerHolderBase = callerHolderBase;
        }

        /// <summary>
        /// Finalizer: once this callee side is collected, the caller-side object is disconnected
        /// from remoting so the other domain can release it.
        /// </summary>
        ~CalleHolderBase()
        {
            _callerHolderBase.Disconnect();
        }
    }
}
