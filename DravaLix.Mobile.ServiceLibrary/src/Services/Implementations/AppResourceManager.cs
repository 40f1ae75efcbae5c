/*
 * Looks up localized strings by key from the AppResources resource set, through one
 * ResourceManager built in the constructor.
 */
using System.Resources;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
    public class AppResourceManager : IAppResourceManager
    {
        #region Private Members

        private readonly ResourceManager resourceManager;

        #endregion

        #region Constructors

        public AppResourceManager()
        {
            resourceManager = new ResourceManager(typeof(AppResources));
        }

        #endregion

        #region Methods

        public string GetTransalation(string label)
        {
            // GetString uses the current UI culture and returns null for a key it cannot find.
            return resourceManager.GetString(label);
        }

        #endregion
    }
}
