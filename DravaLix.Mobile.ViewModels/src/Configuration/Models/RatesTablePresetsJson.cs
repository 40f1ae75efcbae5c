/*
 * Wraps a dictionary of string keys to string lists, read as the rates table presets.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Configuration.Models
{
	public class RatesTablePresetsJson
	{
	    public IDictionary<string, IList<string>> Presets { get; set; }
	}
}
