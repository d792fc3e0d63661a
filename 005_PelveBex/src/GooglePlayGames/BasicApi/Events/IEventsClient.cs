using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Both fetches report through a callback with a ResponseStatus and the data. IncrementEvent
    /// returns nothing and takes no callback, so the caller gets no result from it.
    /// stepsToIncrement is a uint, so negative steps cannot be passed.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>Loads all events.</summary>
        ///
        /// <param name="source">Where to look for events.</param>
        ///
        /// <param name="callback">
        /// The callback to invoke when the operation is complete.
        /// </param>
        void FetchAllEvents(
          DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>Shows the requested event.</summary>
        ///
        /// <param name="source">Where to look for the event.</param>
        ///
        /// <param name="eventId">The event identifier.</param>
        ///
        /// <param name="callback">
        /// The callback to invoke when the operation is complete.
        /// </param>
        void FetchEvent(DataSource source,
                        string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the given event by the desired number of steps.
        /// </summary>
        ///
        /// <param name="eventId">The event to increment.</param>
        ///
        /// <param name="stepsToIncrement">
        /// The positive number of steps to count towards the event.
        /// </param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
