/*
 * Adapts a string-producing delegate to RestSharp's ISerializer so a request body can use a
 * caller-supplied JSON serializer. Serialize only invokes the delegate, and RootElement, Namespace
 * and DateFormat are stored but not read by it.
 */
using RestSharp.Serializers;
using System;

namespace DravaLix.Rest.Standard.Serializer
{
    internal class CustomSerializer : ISerializer
    {
        private Func<object, string> serializer;
        public CustomSerializer(Func<object, string> serializer, string contentType = "application/json")
        {
            this.serializer = serializer;
            ContentType = contentType;
        }

        public string Serialize(object obj)
        {
            return serializer(obj);
        }

        #region ISerializer

        public string RootElement { get; set; }

        public string Namespace { get; set; }

        public string DateFormat { get; set; }

        public string ContentType { get; set; }

        #endregion ISerializer
    }
}
