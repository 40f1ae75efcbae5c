// Stand-in for Android.Content.Context: an app's context.
namespace Android.Content
{
    public class Context
    {
        public virtual string PackageName { get; set; }
    }
}
