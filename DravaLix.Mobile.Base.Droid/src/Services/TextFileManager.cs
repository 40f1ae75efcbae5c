/*
 * Reads a whole text file from the app's Android assets and returns it as a string; a null or
 * empty name returns null.
 */
using Android.App;
using DravaLix.Mobile.Framework.Services.Contracts;
using System.IO;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class TextFileManager : ITextFileManager
    {
        public string GetContent(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            var content = default(string);
            // The using block disposes the reader and the asset stream, even when reading throws.
            using (var reader = new StreamReader(Application.Context.Assets.Open(fileName)))
            {
                content = reader.ReadToEnd();
            }    
            return content;
        }
    }
}
