/*
 * Tags a REST result as new, cached or error, numbered 0 to 2.
 */
namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum
{
    public enum SdkResponseType
    {
        New = 0,
        Cached = 1,
        Error = 2
    }
}
