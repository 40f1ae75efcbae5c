/*
 * Exposes a resource id and a lazily created ResourceManager for lookups.
 */
namespace DravaLix.Mobile.Presentation.MarkupExtensions.Contracts
{
	using System.Resources;

    public interface IHasResourceManager
    {
		string ResourceId { get; }

        System.Lazy<ResourceManager> ResourceManager {get;}
    }
}
