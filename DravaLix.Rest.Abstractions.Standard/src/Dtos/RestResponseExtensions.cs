/*
 * Turns a failed RestResponse into a message or a RestException. Both methods return null when the
 * response is null or IsResponseOk holds. For example, Completed with status 500 and ErrorMessage
 * "boom" gives "StatusCode: InternalServerError, ErrorMessage: boom", and ToException keeps
 * ErrorException as the inner exception.
 */
using DravaLix.Rest.Abstractions.Standard.Exceptions;

namespace DravaLix.Rest.Abstractions.Standard.Dtos
{
    public static class RestResponseExtensions
    {
        public static string ToExceptionMessage(this RestResponse source)
        {
            string result = null;
            if (source != null && !source.IsResponseOk)
            {
                result = $"StatusCode: {source.StatusCode}, ErrorMessage: {source.ErrorMessage}";
            }

            return result;
        }

        public static RestException ToException(this RestResponse source)
        {
            RestException result = null;
            if (source != null && !source.IsResponseOk)
            {
                var message = source.ToExceptionMessage();
                result = new RestException(message, source.ErrorException);
            }

            return result;
        }

    }
}
