/*
 * Row shape for storing assets in the local SQLite database.
 */
using SQLite;

namespace DravaLix.Mobile.DataAccess.EntityDb
{
    public class AssetDb
    {
        /// <summary>
        /// Primary key, so each Id identifies at most one stored asset row.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string TypeDescription { get; set; }
        public int Order { get; set; }
        public int DecimalPlaces { get; set; }
        public string ProviderAssetCode { get; set; }
    }
}
