namespace DravaLix.Mobile.Framework.Enums
{
    /// <summary>
    /// Cast by number from the connectivity plugin's enum, so the values follow its order.
    /// </summary>
    public enum ConnectionType
    {
        Cellular = 0,
        WiFi = 1,
        Desktop = 2,
        Wimax = 3,
        Other = 4,
        Bluetooth = 5
    }
}
