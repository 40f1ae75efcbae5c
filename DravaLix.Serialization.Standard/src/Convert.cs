/*
 * Wraps Newtonsoft.Json's JsonConvert behind IConvert for JSON serialization and deserialization.
 * The one-argument overloads use shared defaults that write camel-case property names and convert
 * DateTime values to UTC.
 */
using System;
using DravaLix.Serialization.Abstractions.Standard;
using Newtonsoft.Json;

namespace DravaLix.Serialization.Standard
{
    /// <summary>
    /// Convert
    /// </summary>
    public class Convert : IConvert
    {
        /// <summary>
        /// Shared by every instance and assigned once by the static constructor before first use,
        /// so all default calls behave alike.
        /// </summary>
        static JsonSerializerSettings defaultSerializerSettings;

        static Convert()
        {
            defaultSerializerSettings = new JsonSerializerSettings()
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            };
        }

        public T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, defaultSerializerSettings);
        }

        /// <summary>
        /// Passed settings replace the defaults entirely; camel-case and UTC handling apply only if
        /// the caller sets them.
        /// </summary>
        public T DeserializeObject<T>(string value, JsonSerializerSettings jsonSerializerSettings)
        {
            return JsonConvert.DeserializeObject<T>(value, jsonSerializerSettings);
        }

        public string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value, defaultSerializerSettings);
        }

        public string SerializeObject(object value, JsonSerializerSettings jsonSerializerSettings)
        {
            return JsonConvert.SerializeObject(value, jsonSerializerSettings);
        }
    }
}
