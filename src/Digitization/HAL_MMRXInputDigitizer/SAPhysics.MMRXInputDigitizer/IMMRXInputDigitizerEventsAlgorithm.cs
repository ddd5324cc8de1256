/*
 * Lets clients subscribe and unsubscribe for the wait-for-trigger, triggered and complete events,
 * with a Guid passed alongside each handler.
 */
using Agilent.Physics;
using System;

namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public interface IMMRXInputDigitizerEventsAlgorithm
    {
        void AddWaitForTriggerEventHandler(WaitForTriggerEventHandler d, Guid guid);
        void RemoveWaitForTriggerEventHandler(WaitForTriggerEventHandler d, Guid guid);

        void AddTriggeredEventHandler(EventHandler d, Guid guid);
        void RemoveTriggeredEventHandler(EventHandler d, Guid guid);

        void AddCompleteEventHandler(CompleteEventHandler d, Guid guid);
        void RemoveCompleteEventHandler(CompleteEventHandler d, Guid guid);
    }
}
