namespace Cynorix.ClrExtension.Common.Messages.PassThroughInvocation
{
    #region Type Imports

    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    #endregion

    /// <summary>
    /// Result of a Pass-Through invocation.
    /// </summary>
    public class PassThroughResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PassThroughResult"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="intermediateProxies">The intermediate proxies.</param>
        public PassThroughResult(InvokeResult result, IEnumerable<IntermediateProxyInfo> intermediateProxies)
        {
            Result = result;
            // The proxies are copied into a new list, so later changes to the caller's sequence do
            // not show here, and a null sequence throws.
            IntermediateProxies = new List<IntermediateProxyInfo>(intermediateProxies).AsReadOnly();
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public InvokeResult Result { get; private set; }

        /// <summary>
        /// Gets the intermediate proxies.
        /// </summary>
        /// <value>The intermediate proxies.</value>
        public ReadOnlyCollection<IntermediateProxyInfo> IntermediateProxies { get; private set; }
    }
}
