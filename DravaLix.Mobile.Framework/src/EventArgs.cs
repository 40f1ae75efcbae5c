/*
 * Event arguments carrying one value of any type, set once at construction.
 */
namespace DravaLix.Mobile.Framework
{
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
