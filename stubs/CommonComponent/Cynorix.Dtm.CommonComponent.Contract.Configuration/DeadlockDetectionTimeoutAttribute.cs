// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>Tells the runtime how long (ms) a call into a user interface function may block before it counts as a deadlock; 0 turns the detection off.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DeadlockDetectionTimeoutAttribute : Attribute
    {
        public DeadlockDetectionTimeoutAttribute(int timeout)
        {
            Timeout = timeout;
        }

        public int Timeout { get; }
    }
}
