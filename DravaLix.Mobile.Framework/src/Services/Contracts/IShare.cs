/*
 * Shares text alone, text with a title, or a whole ShareTextRequest.
 */
using System.Threading.Tasks;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IShare
    {
        Task RequestAsync(string text);

        Task RequestAsync(string text, string title);

        Task RequestAsync(ShareTextRequest request);
    }
}
