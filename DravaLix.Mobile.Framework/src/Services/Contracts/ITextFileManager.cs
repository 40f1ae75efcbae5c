/*
 * Returns the content of a text file, looked up by file name, as a string.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface ITextFileManager
    {
        string GetContent(string fileName);
    }
}
