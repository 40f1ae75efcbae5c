/*
 * Asset record with an id, names, an integer Order and DecimalPlaces, and a ProviderAssetCode of
 * the same kind carried on each Tick.
 */
namespace DravaLix.Mobile.Domain.Entities
{
    public class Asset
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string TypeDescription { get; set; }
        public int Order { get; set; }
        public int DecimalPlaces { get; set; }
        public string ProviderAssetCode { get; set; }
    }
}
