/*
 * Colour constants as six-digit #RRGGBB strings with no alpha, a form that
 * StringExtensions.IsHexColor accepts. Being const, their values are copied into callers at build
 * time, so changing one requires rebuilding those callers.
 */
namespace DravaLix.Mobile.Presentation.Resources.Colors
{
    /// <summary>
    /// The app's palette as hex strings.
    /// </summary>
    public static class ColorResources
    {
        public const string CellBackgroundColor = "#FFFFFF";
        public const string DefaultColor = "#1A3A5C";
        public const string Green = "#009A00";
        public const string HighlightColor = "#F29100";
        public const string InfoBackgroundColor = "#E8EEF4";
        public const string LightGray = "#D8D8D8";
        public const string LighterDefaultColor = "#4C6A89";
        public const string LighterHighlightColor = "#F8C880";
        public const string LighterSecondaryTextColor = "#B0B0B0";
        public const string MenuBackgroundColor = "#F5F5F5";
        public const string PrimaryTextColor = "#222222";
        public const string Red = "#D0021B";
        public const string SecondaryColor = "#2E6DA4";
        public const string SecondaryTextColor = "#707070";
        public const string UnevenCellBackgroundColor = "#F7F9FB";
        /// <summary>
        /// Same value as Red, but a separate constant, so changing one leaves the other as it was.
        /// </summary>
        public const string VolatilityHigh = "#D0021B";
        public const string VolatilityLow = "#F5C400";
        public const string VolatilityLowDisabled = "#FBE799";
        /// <summary>
        /// Same value as HighlightColor, but kept separately.
        /// </summary>
        public const string VolatilityMed = "#F29100";
        /// <summary>
        /// Same value as LighterHighlightColor, but kept separately.
        /// </summary>
        public const string VolatilityMedDisabled = "#F8C880";
    }
}
