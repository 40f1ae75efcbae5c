/*
 * Push token string with an ExpiresIn amount stored as a decimal.
 */
namespace DravaLix.Mobile.Domain.Entities
{
    public class PushToken
    {
        public string Token { get; set; }
        public decimal ExpiresIn { get; set; }
    }
}
