/*
 * Holds the outcome of a call: content, HTTP status, transport status, headers and any error.
 * IsResponseOk needs Completed with 200, 204 or 404, so a missing resource still counts as ok.
 * HasContent is narrower: it holds only for Completed with 200, so a 204 is ok but has no content.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace DravaLix.Rest.Abstractions.Standard.Dtos
{
    public enum ResponseStatus
    {
        None,
        Completed,
        Error,
        TimedOut,
        Aborted
    }
    public class RestResponse
    {
        public string Content { get; set; }
        public string ErrorMessage { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public ResponseStatus Status { get; set; }
        public Exception ErrorException { get; set; }
        public Dictionary<string, object> Headers { get; set; }

        public bool IsResponseOk => Status == ResponseStatus.Completed &&
                (StatusCode == HttpStatusCode.OK || StatusCode == HttpStatusCode.NoContent || StatusCode == HttpStatusCode.NotFound);
        public bool HasContent => Status == ResponseStatus.Completed && StatusCode == HttpStatusCode.OK;
    }
}
