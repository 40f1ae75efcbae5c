/*
 * Turns the library's request DTO into a RestSharp request set up for JSON. It copies the method,
 * target, body serializer, body, query, URL-segment, plain parameters and headers in that order; a
 * null DTO yields null.
 */
using DravaLix.Rest.Standard.Mappers.Contracts;
using DravaLix.Rest.Standard.Serializer;
using RestSharp;
using System;

namespace DravaLix.Rest.Standard.Mappers.Implementations
{
    public class RestRequestMapper : IRestRequestMapper
    {

        public RestRequest Convert(Abstractions.Standard.Dtos.RestRequest source)
        {
            RestRequest target = null;

            if (source != null)
            {

                // The method is matched by name, ignoring case, so each DTO method needs a
                // RestSharp Method of the same name; otherwise Enum.Parse throws
                // ArgumentException.
                Method method = (Method)Enum.Parse(typeof(Method), source.Method.ToString(), true);

                // A non-blank Resource is taken relative to the base URL the client already holds;
                // without one, the whole Uri is passed as the resource.
                if (!string.IsNullOrWhiteSpace(source.Resource))
                {
                    target = new RestRequest(source.Resource, method)
                    {
                        RequestFormat = DataFormat.Json
                    };
                }
                else
                {
                    target = new RestRequest(source.Uri, method)
                    {
                        RequestFormat = DataFormat.Json
                    };
                }

                // The custom serializer must be in place before AddBody, because the body is
                // serialized when it is added; set afterwards, it would not affect this body.
                if (source.Serializer != null)
                {
                    target.JsonSerializer = new CustomSerializer(source.Serializer);
                }

                // BodyRequest serializer
                if (source.BodyRequest != null)
                {
                    target.AddBody(source.BodyRequest);
                }

                if (source.QueryStringParameters != null)
                {
                    foreach (var item in source.QueryStringParameters)
                    {
                        target.AddQueryParameter(item.Key, item.Value);
                    }
                }

                if (source.SegmentParameters != null)
                {
                    foreach (var item in source.SegmentParameters)
                    {
                        target.AddUrlSegment(item.Key, item.Value);
                    }
                }

                if (source.Parameters != null)
                {
                    foreach (var item in source.Parameters)
                    {

                        target.AddParameter(item.Key, item.Value);
                    }
                }


                if (source.Headers != null)
                {
                    foreach (var item in source.Headers)
                    {
                        target.AddHeader(item.Key, item.Value);
                    }
                }
            }

            return target;
        }
    }
}
