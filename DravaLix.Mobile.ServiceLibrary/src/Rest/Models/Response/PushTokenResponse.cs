namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    /// <summary>
    /// ExpiresIn counts seconds.
    /// </summary>
    public class PushTokenResponse
    {
        public string Token { get; set; }

        public decimal ExpiresIn { get; set; }
    }
}
