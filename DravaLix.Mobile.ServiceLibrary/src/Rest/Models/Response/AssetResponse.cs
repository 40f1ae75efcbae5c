/*
 * One asset in a REST response: its string id, its texts, its sort position and the number of
 * decimal places.
 */
namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class AssetResponse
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
