using DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    /// <summary>
    /// One call's outcome: a fresh payload (New), unchanged since the given ETag (Cached), or Error.
    /// </summary>
    public class SdkRestResponse<T>
    {
        public SdkResponseType Type { get; set; }

        public T Data { get; set; }

        public string ETag { get; set; }
    }
}
