using System.Collections.Generic;

namespace DravaLix.Mobile.Presentation.Configuration.Models
{
    /// <summary>
    /// The banner ad units of one culture, by the place the banner is shown.
    /// </summary>
    public class AdConfigurationJson
    {
        public string Culture { get; set; }

        public IDictionary<string, string> AdUnits { get; set; }
    }
}
