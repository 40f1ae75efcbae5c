/*
 * JSON conversion contract built on Newtonsoft.Json types; each direction has an overload that
 * takes explicit JsonSerializerSettings.
 */
using Newtonsoft.Json;

namespace DravaLix.Serialization.Abstractions.Standard
{
    public interface IConvert
    {
        T DeserializeObject<T>(string value);

        T DeserializeObject<T>(string value, JsonSerializerSettings jsonSerializerSettings);

        string SerializeObject(object value);

        string SerializeObject(object value, JsonSerializerSettings jsonSerializerSettings);
    }
}
