/*
 * Describes one REST call as plain data: the Uri and resource, an HTTP verb from Method, an
 * optional body, an optional OAuth token and an optional serializer delegate. Query, segment,
 * generic parameters and headers are kept in four string dictionaries. The constructor creates all
 * four empty, so callers can add entries without null checks, but the setters still let them be
 * replaced with null.
 */
using System;
using System.Collections.Generic;

namespace DravaLix.Rest.Abstractions.Standard.Dtos
{
    public enum Method
    {
        GET,
        POST,
        PUT,
        DELETE,
        HEAD,
        OPTIONS,
        PATCH,
        MERGE
    }
    public class RestRequest
    {
        public RestRequest()
        {
            SegmentParameters = new Dictionary<string, string>();
            QueryStringParameters = new Dictionary<string, string>();
            Parameters = new Dictionary<string, string>();
            Headers = new Dictionary<string, string>();
        }
        public Uri Uri { get; set; }

        public string Resource { get; set; }
        public Method Method { get; set; }

        public object BodyRequest { get; set; }

        public Dictionary<string, string> QueryStringParameters { get; set; }
        public Dictionary<string, string> SegmentParameters { get; set; }

        public Dictionary<string, string> Parameters { get; set; }
        public Dictionary<string, string> Headers { get; set; }

        public OAuthToken Token { get; set; }

        /// <summary>
        /// Maps BodyRequest to a string; it stays null unless the caller sets it.
        /// </summary>
        public Func<object, string> Serializer { get; set; }
    }
}
