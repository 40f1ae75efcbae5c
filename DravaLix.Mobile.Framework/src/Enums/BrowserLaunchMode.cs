namespace DravaLix.Mobile.Framework.Enums
{
    /// <summary>
    /// Cast by number to the Essentials enum, so the values follow its order.
    /// </summary>
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }
}
