/*
 * Consent states. Initial is the default value, since it is zero.
 */
namespace DravaLix.Mobile.Framework.Enums
{
    public enum GDPRStatusType
    {
        Initial,
        Accepted,
        Rejected,
        NotRequired
    }
}
