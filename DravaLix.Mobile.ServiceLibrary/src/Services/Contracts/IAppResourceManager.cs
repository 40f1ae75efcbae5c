/*
 * Looks up the translated text for a label through GetTransalation.
 */
namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IAppResourceManager
    {
        string GetTransalation(string label);       
    }
}
