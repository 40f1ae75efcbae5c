/*
 * A tag filter entry; TagModelMapper uses Tag as both the id and the category name.
 */
namespace DravaLix.Mobile.ViewModels.Configuration.Models
{
    public class NewsTagsFilterJson
    {
		public string Tag { get; set; }

		public string Description { get; set; }
	}
}
