/*
 * Bindable price tick for one asset. It holds identifiers, the current and prior last price, an
 * optional change percentage, the display precision and the IAdModel ShowAsTextAd flag. Each
 * setter goes through ChangePropertyValue and none of them computes another value, so callers must
 * keep related fields in step.
 */
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Contracts;

namespace DravaLix.Mobile.ViewModels.Models
{
    public class TickModel : BindableBase, IAdModel
    {
        private string assetId;
        public string AssetId
        {
            get { return assetId; }
            set { this.ChangePropertyValue(ref assetId, value); }
        }

        private string assetName;
        public string AssetName
        {
            get { return assetName; }
            set { this.ChangePropertyValue(ref assetName, value); }
        }

        private double last;
        public double Last
        {
            get { return last; }
            set { this.ChangePropertyValue(ref last, value); }
        }

        /// <summary>
        /// Not updated when Last changes. A caller that wants a comparison must copy the old Last
        /// here before writing the new one.
        /// </summary>
        private double previousLastValue;

        public double PreviousLastValue
        {
            get { return previousLastValue; }
            set { this.ChangePropertyValue(ref previousLastValue, value); }
        }

        /// <summary>
        /// Nullable, so a missing change figure stays distinct from 0.
        /// </summary>
        private double? changePercent;

        public double? ChangePercent
        {
            get { return changePercent; }
            set { this.ChangePropertyValue(ref changePercent, value); }
        }

        /// <summary>
        /// Only stored; nothing here rounds Last to this many places.
        /// </summary>
        private int decimalPlaces;
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { this.ChangePropertyValue(ref decimalPlaces, value); }
        }

        private string providerAssetCode;
        public string ProviderAssetCode
        {
            get { return providerAssetCode; }
            set { this.ChangePropertyValue(ref providerAssetCode, value); }
        }

        private bool showAsTextAd;
        public bool ShowAsTextAd
        {
            get { return showAsTextAd; }
            set { this.ChangePropertyValue(ref showAsTextAd, value); }
        }
    }
}
