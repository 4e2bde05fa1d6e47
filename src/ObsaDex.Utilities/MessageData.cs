using System.Collections.Generic;

namespace ObsaDex.Utilities
{
    /// <summary>
    /// One message of the feed: its text and the links placed in it.
    /// </summary>
    public class MessageData
    {
        public string Text { get; set; } = string.Empty;

        public List<MessageLink> Links { get; set; } = new List<MessageLink>();
    }

    /// <summary>
    /// A link shown as Text in place of the message's characters from StartIndex up to StopIndex
    /// (exclusive).
    /// </summary>
    public class MessageLink
    {
        public int StartIndex { get; set; }

        public int StopIndex { get; set; }

        public string Text { get; set; }

        public string Url { get; set; }
    }
}
