// Stands in for Com.OneSignal (push notification registration). SendTags keeps the tags in
// OneSignal.Current.Tags, a later value replacing an earlier one under the same key.
using System.Collections.Generic;

namespace Com.OneSignal
{
    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();

        public Dictionary<string, string> Tags { get; } = new Dictionary<string, string>();

        public void SendTags(IDictionary<string, string> tags)
        {
            lock (Tags)
            {
                foreach (var tag in tags)
                    Tags[tag.Key] = tag.Value;
            }
        }
    }
}
