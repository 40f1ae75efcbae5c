/*
 * Key-value store contract for ETags: read by key, or add or overwrite.
 */
namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IEtagService
    {
        string Get(string key);
        void AddOrUpdate(string key, string value);
    }
}
