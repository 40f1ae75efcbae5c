/*
 * A language entry, pairing an id with a code, read from the AppLanguages setting.
 */
using System;

namespace DravaLix.Mobile.ViewModels.Configuration.Models
{
	public class AppLanguageItem
	{
		public Guid Id { get; set; }
		public string Code { get; set; }
	}
}
