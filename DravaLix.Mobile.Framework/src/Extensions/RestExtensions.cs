using System;
using System.Linq;
using DravaLix.Rest.Abstractions.Standard.Dtos;

namespace DravaLix.Mobile.Framework.Extensions
{
    public static class RestExtensions
    {
        public static void AddAuthorization(this RestRequest request, string value)
        {
            request.Headers["Authorization"] = value;
        }

        /// <summary>
        /// Asks for the content only if it changed since eTag; a null eTag adds nothing.
        /// </summary>
        public static void AddETag(this RestRequest request, string eTag)
        {
            if (!string.IsNullOrWhiteSpace(eTag))
            {
                request.Headers["If-None-Match"] = eTag;
            }
        }

        /// <summary>
        /// The response's ETag header, or null when it has none.
        /// </summary>
        public static string GetETag(this RestResponse response)
        {
            return response?.Headers?.FirstOrDefault(x => string.Equals(x.Key, "ETag", StringComparison.OrdinalIgnoreCase)).Value?.ToString();
        }
    }
}
