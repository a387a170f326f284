using System;

namespace Cynorix.InteractionManagement
{
    internal interface IInteractionIdGenerator
    {
        /// <summary>Each read returns a new id.</summary>
        UInt32 GenerateInteractionId { get; }
    }
}
