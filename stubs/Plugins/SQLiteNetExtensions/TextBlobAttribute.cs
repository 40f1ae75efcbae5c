// Stand-in for SQLiteNetExtensions' TextBlob attribute. It makes sqlite-net leave the property
// out of the table; the mapper that uses it fills the text column itself.
using System;
using SQLite;

namespace SQLiteNetExtensions.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TextBlobAttribute : IgnoreAttribute
    {
        public TextBlobAttribute(string textProperty)
        {
            TextProperty = textProperty;
        }

        public string TextProperty { get; }
    }
}
