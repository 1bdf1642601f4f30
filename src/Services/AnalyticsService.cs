/*
 * Reports events and errors only as debug output lines: the overloads without data forward null,
 * and Format turns any data into a suffix after the event key or exception text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace drarolix.Services
{
    /// <summary>
    /// Writes events and errors, with their data pairs, to the debug output.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        public void TrackEvent(string eventKey) => TrackEvent(eventKey, null);

        public void TrackEvent(string eventKey, IDictionary<string, string> data)
        {
            Debug.WriteLine($"Event {eventKey}{Format(data)}");
        }

        public void TrackError(Exception exception) => TrackError(exception, null);

        public void TrackError(Exception exception, IDictionary<string, string> data)
        {
            Debug.WriteLine($"Error {exception}{Format(data)}");
        }

        private static string Format(IDictionary<string, string> data)
        {
            // Null gives an empty suffix; otherwise a space, then comma-joined pairs in the
            // dictionary's order, so {a:1, b:2} becomes " a=1, b=2" and an empty dictionary leaves
            // a lone trailing space.
            return data == null ? string.Empty : " " + string.Join(", ", data.Select(x => $"{x.Key}={x.Value}"));
        }
    }
}
