/*
 * Reads and stores a single GDPRStatusType value for the app.
 */
using DravaLix.Mobile.Framework.Enums;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IGDPRLicenseService
    {
        GDPRStatusType Get();

        void AddOrUpdate(GDPRStatusType value);
    }
}
