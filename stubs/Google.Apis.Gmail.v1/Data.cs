// Stand-in for the Data classes of the Google.Apis.Gmail.v1 client library: the JSON resources of
// Gmail's REST API, with only the fields that Fenrenix reads or sends.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Google.Apis.Gmail.v1.Data
{
    public class Label
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class ListLabelsResponse
    {
        [JsonProperty("labels")]
        public IList<Label> Labels { get; set; }
    }

    public class Profile
    {
        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }
    }

    public class Thread
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class ListThreadsResponse
    {
        [JsonProperty("threads")]
        public IList<Thread> Threads { get; set; }

        [JsonProperty("nextPageToken")]
        public string NextPageToken { get; set; }
    }

    public class Message
    {
        [JsonProperty("threadId")]
        public string ThreadId { get; set; }
    }

    public class ModifyThreadRequest
    {
        [JsonProperty("addLabelIds")]
        public IList<string> AddLabelIds { get; set; }

        [JsonProperty("removeLabelIds")]
        public IList<string> RemoveLabelIds { get; set; }
    }
}
