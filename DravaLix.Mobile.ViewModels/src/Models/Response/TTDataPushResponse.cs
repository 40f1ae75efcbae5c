/*
 * JSON shape of the data part of a push message. Newtonsoft.Json deserializes it using the
 * camelCase keys named in the JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace DravaLix.Mobile.ViewModels.Models.Response
{
    public class TTDataPushResponse
    {
        /// <summary>
        /// Prices, changes, volumes and the timestamp all arrive as strings, so callers must parse
        /// them. A key missing from the JSON leaves its property null.
        /// </summary>
        [JsonProperty(PropertyName = "ask")]
        public string Ask { get; set; }

        [JsonProperty(PropertyName = "bid")]
        public string Bid { get; set; }

        [JsonProperty(PropertyName = "change")]
        public string Change { get; set; }

        [JsonProperty(PropertyName = "changePercent")]
        public string ChangePercent { get; set; }

        [JsonProperty(PropertyName = "dateTime")]
        public string DateTime { get; set; }

        [JsonProperty(PropertyName = "high")]
        public string High { get; set; }

        [JsonProperty(PropertyName = "last")]
        public string Last { get; set; }

        [JsonProperty(PropertyName = "low")]
        public string Low { get; set; }

        [JsonProperty(PropertyName = "open")]
        public string Open { get; set; }

        [JsonProperty(PropertyName = "tradeVolume")]
        public string TradeVolume { get; set; }

        [JsonProperty(PropertyName = "volume")]
        public string Volume { get; set; }

        /// <summary>
        /// This is the only numeric field. A value Newtonsoft cannot convert to int makes
        /// deserialization throw, and a missing key leaves 0.
        /// </summary>
        [JsonProperty(PropertyName = "symbolId")]
        public int SymbolId { get; set; }

        [JsonProperty(PropertyName = "symbolSnapshot")]
        public string SymbolSnapshot { get; set; }
    }
}
