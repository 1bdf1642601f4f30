/*
 * Contract for reporting named events and exceptions, each with optional string key-value data.
 */
using System;
using System.Collections.Generic;

namespace drarolix.Services
{
    public interface IAnalyticsService
    {
        void TrackEvent(string eventKey);

        void TrackEvent(string eventKey, IDictionary<string, string> data);

        void TrackError(Exception exception);

        void TrackError(Exception exception, IDictionary<string, string> data);
    }
}
