/*
 * Outer push message made of a channel name plus the nested data object; each is null when its key
 * is absent.
 */
using Newtonsoft.Json;

namespace DravaLix.Mobile.ViewModels.Models.Response
{
    public class TTPushResponse
    {
        [JsonProperty(PropertyName = "channel")]
        public string Channel { get; set; }

        [JsonProperty(PropertyName = "data")]
        public TTDataPushResponse Data { get; set; }
    }
}
