// Stand-in for Mono.Android's Java.Lang: the Java base object and boxed values the app uses.
using System;

namespace Java.Lang
{
    public interface IComparable
    {
    }

    public interface ICharSequence
    {
    }

    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty here, so disposing releases nothing; in Mono.Android it releases the object's JNI
        /// reference to its Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value) => this.value = value;

        public override string ToString() => value;
    }

    public class Double : Object, IComparable
    {
        private readonly double value;

        public Double(double value) => this.value = value;

        public static explicit operator double(Double value) => value.value;

        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
