namespace Cynorix.ClrExtension.Common.Messages.PassThroughInvocation
{
    /// <summary>
    /// Intermediate Proxy information.
    /// </summary>
    public class IntermediateProxyInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntermediateProxyInfo"/> class.
        /// </summary>
        /// <param name="objectReference">The object reference.</param>
        /// <param name="remoteProxy">The remote proxy.</param>
        public IntermediateProxyInfo(ObjectReference objectReference, object remoteProxy)
        {
            // Pairs the reference with the object that stands in for it remotely; neither value is
            // checked for null.
            this.ObjectReference = objectReference;
            this.RemoteProxy = remoteProxy;
        }

        /// <summary>
        /// Gets or sets the object reference.
        /// </summary>
        /// <value>The object reference.</value>
        public ObjectReference ObjectReference { get; set; }

        /// <summary>
        /// Gets or sets the remote proxy.
        /// </summary>
        /// <value>The remote proxy.</value>
        public object RemoteProxy { get; set; }
    }
}
