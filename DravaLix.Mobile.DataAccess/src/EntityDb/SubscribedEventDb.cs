/*
 * Row shape for a subscribed calendar event, keyed by string Id.
 */
using SQLite;

namespace DravaLix.Mobile.DataAccess.EntityDb
{
    public class SubscribedEventDb
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
