/*
 * Contract for domain events: every event reports the time it occurred.
 */
using System;

namespace IxneRex.Core.Domain.Events
{
    public interface IDomainEvent
    {
        DateTime OccurredOn { get; }
    }
}
