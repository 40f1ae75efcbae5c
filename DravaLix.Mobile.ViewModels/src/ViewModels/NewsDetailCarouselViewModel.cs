/*
 * Backs a swipeable news detail view. For a given position it loads the styled HTML body of that
 * article and of its two neighbours, and records an analytics screen view for the visible one; it
 * also offers sharing and tag navigation. LoadAsync takes items from the base class's
 * GetByPosition and passes each to FillAsync. FillAsync fetches the post through the post service
 * and styles its content, but only for items that have no HTML yet. When no content comes back, it
 * hands a retry to the network issue service. FillAsync and Track do nothing for a null item.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Analytics;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class NewsDetailCarouselViewModel : DetailCarouselBaseViewModel<SimpleNewsModel, NewsModelNavigationDto>
    {
        #region Dependencies

        readonly IShare iShare;
        readonly IPostService iPostService;
        readonly IHtmlStylerService iHtmlStylerService;
        readonly INetworkIssueUIService iNetworkIssueUIService;
        readonly INavigationService iNavigationService;
        readonly IAppConfiguration iAppConfiguration;

        #endregion

        #region Properties

        #region Commands

        Commands.DelegateCommand<string> tagTappedCommand;
        public ICommand TagTappedCommand { get { return tagTappedCommand; } }

        #endregion

        #endregion

        #region Constructor

        public NewsDetailCarouselViewModel(
            ILogger iLogger,
            IAdRandomDecision iAdRandomDecision,
            IViewModelsConfiguration iViewModelsConfiguration,
            IInterstitialAdManager iInterstitialAdManager,
            IShare iShare,
            IPostService iPostService,
            IHtmlStylerService iHtmlStylerService,
            INetworkIssueUIService iNetworkIssueUIService,
            INavigationService iNavigationService,
            IAppConfiguration iAppConfiguration
        )
            : base(
                  iLogger,
                  iAdRandomDecision,
                  iViewModelsConfiguration,
                  iInterstitialAdManager
            )
        {
            this.iShare = Guard.ArgumentNotNullAndReturn(iShare, nameof(iShare));
            this.iPostService = Guard.ArgumentNotNullAndReturn(iPostService, nameof(iPostService));
            this.iHtmlStylerService = Guard.ArgumentNotNullAndReturn(iHtmlStylerService, nameof(iHtmlStylerService));
            this.iNetworkIssueUIService = Guard.ArgumentNotNullAndReturn(iNetworkIssueUIService, nameof(iNetworkIssueUIService));
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            this.iAppConfiguration = Guard.ArgumentNotNullAndReturn(iAppConfiguration, nameof(iAppConfiguration));

            InitializeCommands();
            InitializeProperties();
        }

        #endregion

        #region Method  Implementated from DetailCarouselBaseViewModel

        /// <summary>
        /// Fills and tracks the visible item first, then the previous and next ones, each awaited
        /// in turn, so the three fetches never overlap. For example, position 4 loads item 4, then
        /// item 3, then item 5.
        /// </summary>
        protected async override Task LoadAsync(int position)
        {
            var current = GetByPosition(position);
            await FillAsync(current);
            Track(current);

            var backward = GetByPosition(position - 1);
            await FillAsync(backward);

            var forward = GetByPosition(position + 1);
            await FillAsync(forward);
        }

        protected async override Task OnShareItem()
        {
            GetTitleNewsDetails();
            // The share title is the localized "Share" text followed by the lowercased Title, and
            // the link is the current item's Url.
            var shareRequest = new ShareTextRequest
            {
                Title = $"{AppResources.Share} {Title.ToLower()}",
                Uri = Current.Url.ToString()
            };
            await iShare.RequestAsync(shareRequest);
        }

        #endregion

        /// <summary>
        /// Only items with a non-empty title are reported. The title goes through the TrimmingChars
        /// extension with a limit of 100 and the " - News Post" text, and the result is used as the
        /// screen name.
        /// </summary>
        protected void Track(SimpleNewsModel model)
        {
            if (model != null && !string.IsNullOrEmpty(model.Title))
            {
                var title = model.Title.TrimmingChars(100, " - News Post");
                DravaLix.Mobile.Framework.Analytics.Analytics.Current.TrackScreen(title);
            }
        }

        #region Private methods

        void InitializeCommands()
        {
            // A tapped tag's id is passed to OnTagTappedAsync.
            tagTappedCommand = new Commands.DelegateCommand<string>(async (string tagId) => await OnTagTappedAsync(tagId));
        }

        void InitializeProperties()
        {
            Title = GetTitleNewsDetails();
        }

        async Task FillAsync(SimpleNewsModel model)
        {
            // Skipping items that already have HtmlContent means swiping back and forth does not
            // refetch them. A failed fetch leaves HtmlContent null, so the next LoadAsync that
            // reaches this item tries again.
            if (model != null && model.HtmlContent == null)
            {
                var htmlContent = await GetContentAsync(model.Id);

                if (htmlContent != null)
                {
                    model.HtmlContent = htmlContent;
                }
                else
                {
                    // A null result is treated as a network problem. The network service receives
                    // a callback that repeats FillAsync for the same model, and running it is left
                    // to that service.
                    iNetworkIssueUIService.CheckNetworkStatus(async () =>
                    {
                        await FillAsync(model);
                    });
                }
            }
        }

        /// <summary>
        /// A null or empty tag id is ignored. Otherwise the app navigates back and passes the tag
        /// id to the previous view.
        /// </summary>
        async Task OnTagTappedAsync(string tagId)
        {
            if (!tagId.IsNullOrEmpty())
            {
                await iNavigationService.GoBackAsync(tagId);
            }
        }

        async Task<string> GetContentAsync(Guid id)
        {
            string result = null;

            // When the post service returns no post, the error is logged and null is returned,
            // which FillAsync then treats as a network issue.
            var model = await iPostService.GetByIdAsync(id);

            if (model != null)
            {
                result = iHtmlStylerService.ApplyStyle(model.Content);
            }
            else iLogger.LogError(string.Format("There was an error loading Post content with Id {0}", id));

            return result;
        }

        /// <summary>
        /// Chooses the Forex news title when the AssetsCrypto setting is off and the Crypto news
        /// title when it is on.
        /// </summary>
        string GetTitleNewsDetails()
        {
            if (!iAppConfiguration.AssetsCrypto) return AppResources.ForexNews;
            else return AppResources.CryptoNews;
        }

        #endregion
    }
}
