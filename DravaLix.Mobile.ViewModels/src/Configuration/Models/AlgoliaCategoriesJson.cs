/*
 * Holds one culture and the list of category strings configured for it.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Configuration.Models
{
    public class AlgoliaCategoriesJson
    {
        public string Culture { get; set; }

        public IEnumerable<string> Categories { get; set; }
    }
}
