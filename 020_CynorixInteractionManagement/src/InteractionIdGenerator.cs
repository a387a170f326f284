/*
 * Hands out interaction ids in sequence: each read returns the current counter, starting at zero,
 * then advances it by one.
 */
using System;

namespace Cynorix.InteractionManagement
{
    internal class InteractionIdGenerator : IInteractionIdGenerator
    {
        private UInt32 _interactionIdGenerator;

        public UInt32 GenerateInteractionId
        {
            get
            {
                UInt32 ret = _interactionIdGenerator;
                _interactionIdGenerator++;
                return ret;
            }
        }
    }
}
