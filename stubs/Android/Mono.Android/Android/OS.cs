// Stand-in for Mono.Android's Android.OS, Android.Runtime, Android.Util, Android.Net and
// Android.Resource: bundles, the platform version (Android 9), display metrics and framework ids.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;

        public IEnumerable<string> KeySet() => values.Keys;
    }

    public enum BuildVersionCodes
    {
        O = 26,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always Android 9 (P), whatever the host runs on.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public interface IBinder
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 3, so ApplyDimension turns 16 dip into 48 px; Android reports the device's own
        /// density.
        /// </summary>
        public float Density { get; } = 3f;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly System.Uri uri;

        public Uri(string uri) => this.uri = new System.Uri(uri);

        public string Path => uri.AbsolutePath;

        public override string ToString() => uri.ToString();
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int StateChecked = 16842912;
            public const int StateEnabled = 16842910;
            public const int StatePressed = 16842919;
            public const int TextViewStyle = 16842884;
        }
    }
}
