/*
 * Drives the news list tab. It loads posts through the post service using a filter built from
 * configuration, the current culture, the saved tag filter and any typed search text. The posts
 * are mapped, one text-ad placeholder is inserted at a random slot, and the result is shown. A
 * badge Count rises with each "NewNewsPush" message and is cleared after each successful load.
 * Results from other views arrive through OnReturnFromView, which either saves a tag filter and
 * reloads or runs a search. Tapping an item opens the detail carousel over the non-ad items.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Contract;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Base.Contracts;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.ViewModels.ViewModels
{

    public class NewsListViewModel : NavigationBarWithFilterViewModel<NewsFilterViewModel>, IHasBadge
    {
        #region Dependencies

        readonly IViewModelsConfiguration iViewModelsConfiguration;
        readonly IPostService iPostService;
        readonly INewsModelMapper iNewsModelMapper;
        readonly ILogger iLogger;
        readonly IImageResourcesMapper iImageResourceMapper;
        readonly IMessaging iMessaging;
        readonly IUserConfigurationService iUserConfigurationService;
        readonly INetworkIssueUIService iNetworkIssueUIService;
        readonly IKeyboardService iKeyboardService;

        #endregion

        #region Fields

        /// <summary>
        /// Last text received from SearchChangedCommand. GetFilter sends it as the query only when
        /// it is not blank.
        /// </summary>
        string currentTypedText;
        /// <summary>
        /// The filter used by the latest load. It is null until LoadNewsAsync first runs, and
        /// OnSearchChanged reads its Query.
        /// </summary>
        PostFilterDto currentFilter;
        /// <summary>
        /// Snapshot of the user's local time zone setting, compared in OnAppearing to detect a
        /// change.
        /// </summary>
        private bool localtimezoneIsActive;
        #endregion

        #region Properties

        #region Settings

        ObservableCollection<SimpleNewsModel> newsModels;

        public string CurrentSearchIcon
        {
            get
            {
                return currentSearchIcon;
            }
            set
            {
                ChangePropertyValue(ref currentSearchIcon, value);
            }
        }

        string currentSearchIcon;

        public bool IsVisibleSearchBox
        {
            get
            {
                return isVisibleSearchBox;
            }
            set
            {
                ChangePropertyValue(ref isVisibleSearchBox, value);
            }
        }

        bool isVisibleSearchBox;

        public string TypeToSearch
        {
            get
            {
                return typeToSearch;
            }
            set
            {
                ChangePropertyValue(ref typeToSearch, value);
            }
        }
        string typeToSearch;

        public string TextToSearch
        {
            get
            {
                return textToSearch;
            }
            set
            {
                ChangePropertyValue(ref textToSearch, value);
            }
        }
        string textToSearch;


        public ObservableCollection<SimpleNewsModel> NewsModels
        {
            get
            {
                return newsModels;
            }
            set
            {
                ChangePropertyValue(ref newsModels, value);
            }
        }

        /// <summary>
        /// Badge text. The push subscription parses and increments it, and a successful load sets
        /// it to null.
        /// </summary>
        public string Count
        {
            get
            {
                return count;
            }
            set
            {
                ChangePropertyValue(ref count, value);
            }
        }

        string count;

        #endregion

        #region Commands

        DelegateCommand searchTappedCommand;
        DelegateCommand<string> searchChangedCommand;
        DelegateCommand<SimpleNewsModel> itemTappedCommand;
        /// <summary>
        /// The bool parameter is the search box visibility before the tap.
        /// </summary>
        DelegateCommand<bool> searchOpenCommand;

        public ICommand SearchTappedCommand { get { return searchTappedCommand; } }

        public ICommand SearchChangedCommand { get { return searchChangedCommand; } }

        public ICommand SearchOpenCommand { get { return searchOpenCommand; } }

        public ICommand ItemTappedCommand { get { return itemTappedCommand; } }

        #endregion

        #endregion

        #region Constructor

        public NewsListViewModel(
            IViewModelsConfiguration iViewModelsConfiguration,
            IPostService iPostService,
            INewsModelMapper iNewsModelMapper,
            INavigationService iNavigationService,
            ILogger iLogger,
            IImageResourcesMapper iImageResourceMapper,
            IMessaging iMessaging,
            IUserConfigurationService iUserConfigurationService,
            INetworkIssueUIService iNetworkIssueUIService,
            IKeyboardService iKeyboardService
        )
            : base(iNavigationService)
        {
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iPostService = Guard.ArgumentNotNullAndReturn(iPostService, nameof(iPostService));
            this.iNewsModelMapper = Guard.ArgumentNotNullAndReturn(iNewsModelMapper, nameof(iNewsModelMapper));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iImageResourceMapper = Guard.ArgumentNotNullAndReturn(iImageResourceMapper, nameof(iImageResourceMapper));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
            this.iUserConfigurationService = Guard.ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
            this.iNetworkIssueUIService = Guard.ArgumentNotNullAndReturn(iNetworkIssueUIService, nameof(iNetworkIssueUIService));
            this.iKeyboardService = Guard.ArgumentNotNullAndReturn(iKeyboardService, nameof(iKeyboardService));            
            // Taken at construction so that OnAppearing can later tell whether the setting has
            // changed since.
            localtimezoneIsActive = this.iUserConfigurationService.LocaltimezoneIsActive;

            SubscribeToEvents();

            InitializeProperties();
            InitializeCommands();

            IsVisibleSearchBox = false;
            CurrentSearchIcon = this.iImageResourceMapper.Convert(ImageResources.Search, ImageType.NavigationBar);
        }

        #endregion

        #region Methods Implemented from Viewmodel

        public async override Task OnAppearing()
        {
            // Reload news if user changed timezone 
            if(localtimezoneIsActive != iUserConfigurationService.LocaltimezoneIsActive)
            {
                IsLoaded = false;
                localtimezoneIsActive = iUserConfigurationService.LocaltimezoneIsActive;
            }

            await base.OnAppearing();
        }

        void SubscribeToEvents()
        {
            iMessaging.Subscribe<INewsPushSender>(this, "NewNewsPush", (sender) =>
            {
                // A blank Count counts as zero, so the first message turns null into "1" and the
                // next turns "1" into "2".
                var currentCount = string.IsNullOrWhiteSpace(Count) == true ? 0 :
                            int.Parse(Count);
                currentCount++;
                Count = currentCount.ToString();
            });
        }

        public override async Task<bool> InitializeDataAsync(object parameter = null)
        {
            await LoadNewsAsync();

            return true;
        }

        /// <summary>
        /// A tag list takes priority. A plain string is not an IEnumerable&lt;string&gt; (it is a
        /// sequence of chars), so it falls through to the search branch. Any other parameter is
        /// ignored.
        /// </summary>
        public async override Task OnReturnFromView(object parameter = null)
        {
            var filter = parameter as IEnumerable<string>;
            if (filter != null)
            {
                FilterParameter = filter;

                // Save tags filter
                iUserConfigurationService.UpdateUserFilteredNewsTags(filter);

                // News reload
                await LoadNewsAsync();
            }
            else
            {
                var search = parameter as string;
                if (search != null)
                {
                    TextToSearch = search;
                    // The changed command runs first so currentTypedText holds the search before
                    // the tapped command reloads, and the query is therefore included in the
                    // filter.
                    SearchChangedCommand.Execute(TextToSearch);
                    SearchTappedCommand.Execute(null);
                    iKeyboardService.HideKeyboard();
                }
            }
        }

        #endregion

        #region Private methods

        void InitializeProperties()
        {
            Title = AppResources.News;
            Icon = iImageResourceMapper.Convert(ImageResources.News, ImageType.BottonMenu);
            TypeToSearch = AppResources.TypeToSearch;
            // The saved tag filter is restored here, so the first load already uses it.
            FilterParameter = iUserConfigurationService.GetUserFilteredNewsTags();
        }

        void InitializeCommands()
        {
            searchTappedCommand = new DelegateCommand(async () => await OnSearchTapped());
            searchChangedCommand = new DelegateCommand<string>(async (text) => await OnSearchChanged(text));
            itemTappedCommand = new DelegateCommand<SimpleNewsModel>(async (item) => await OnItemTapped(item));
            searchOpenCommand = new DelegateCommand<bool>(async (isVisibleSearchBoxParam) => await OnSearchOpen(isVisibleSearchBoxParam));
        }

        async Task OnSearchTapped()
        {
            await LoadNewsAsync();
        }

        async Task OnSearchOpen(bool isVisibleSearchBoxParam)
        {
            IsVisibleSearchBox = !isVisibleSearchBoxParam;
            // If the box was visible, it is hidden and the search icon is shown. If it was hidden,
            // it is shown together with the close icon.
            CurrentSearchIcon = isVisibleSearchBoxParam ? iImageResourceMapper.Convert(ImageResources.Search, ImageType.NavigationBar) : iImageResourceMapper.Convert(ImageResources.CloseSearch, ImageType.NavigationBar);
        }

        async Task OnSearchChanged(string text)
        {
            currentTypedText = text;

            // Typing alone does not search. The list reloads here only when the box is cleared
            // while the last load used a query, which restores the unsearched list.
            if (!string.IsNullOrWhiteSpace(currentFilter.Query) && string.IsNullOrWhiteSpace(currentTypedText))
                await OnSearchTapped();
        }

        async Task OnItemTapped(SimpleNewsModel selectedItem)
        {
            // Null items and ad placeholders do not open the detail view.
            if (selectedItem == null || selectedItem.ShowAsTextAd) return;

            NewsModelNavigationDto postSimpleFilterModelNavigationDto = CreatePostSimpleNavigation(selectedItem);
            await iNavigationService.NavigateToAsync<NewsDetailCarouselViewModel>(postSimpleFilterModelNavigationDto);
        }

        private NewsModelNavigationDto CreatePostSimpleNavigation(SimpleNewsModel current)
        {
            // The carousel gets only real news, so the position is taken in the list without the
            // ad. For example, in [news0, ad, news1], tapping news1 gives position 1 in [news0,
            // news1].
            var resultList = NewsModels.Where(x => !x.ShowAsTextAd).ToList();
            return new NewsModelNavigationDto
            {
                CurrentPosition = resultList.IndexOf(current),
                Result = resultList
            };
        }

        /// <summary>
        /// IsRefreshing stays true for the whole call and is reset in finally, even on the early
        /// returns.
        /// </summary>
        async Task LoadNewsAsync()
        {
            IsRefreshing = true;

            try
            {
                currentFilter = GetFilter();


                var result = await iPostService.GetByFilterAsync(currentFilter);

                // Network problems
                if (result == null)
                {
                    // On a null result the current NewsModels is kept, and a retry of the whole
                    // load is handed to the network service.
                    iLogger.LogWarning("Network problem obtaining posts");

                    iNetworkIssueUIService.CheckNetworkStatus(async () =>
                    {
                        await LoadNewsAsync();
                    });
                    return;
                }

                // There are no news
                if (!result.Any())
                {
                    // With no posts, the previous list, Count and IsLoaded are all left unchanged.
                    iLogger.LogWarning("No posts found");
                    return;
                }

                var posts = GetSponsoredNews(result.Select(iNewsModelMapper.Convert));
                NewsModels = new ObservableCollection<SimpleNewsModel>(posts);
                Count = null;
                // Only this path clears the badge and marks the list loaded. An exception instead
                // sets IsLoaded to false.
                IsLoaded = true;
            }
            catch (Exception exc)
            {
                IsLoaded = false;
                iLogger.LogError(exc, "Error obtaining news");
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        public static IEnumerable<SimpleNewsModel> GetSponsoredNews(IEnumerable<SimpleNewsModel> news)
        {
            // Random.Next with an upper bound of 5 yields 0 through 4. The ad is inserted before
            // the item at that index. For example, with index 2 and five posts the result is n0,
            // n1, ad, n2, n3, n4. With only two posts the index is never reached and no ad is
            // added.
            int adIndex = new Random().Next(0, 5);

            List<SimpleNewsModel> response = new List<SimpleNewsModel>();
            for (int i = 0; i < news.Count(); i++)
            {
                var newsItem = news.ElementAt(i);

                if (i == adIndex)
                    response.Add(new SimpleNewsModel { ShowAsTextAd = true });

                response.Add(newsItem);
            }

            return response;
        }

        PostFilterDto GetFilter()
        {
            // Picks the configured category set whose Culture matches the user's current culture.
            var algoliaCategories = iViewModelsConfiguration.NewsListAlgoliaCategories.FirstOrDefault(x => x.Culture == iUserConfigurationService.CurrentCulture);

            PostFilterDto filterDto = new PostFilterDto
            {
                Take = iViewModelsConfiguration.NewsListAlgoliaTake,
                Categories = algoliaCategories.Categories,
                CultureName = iUserConfigurationService.CurrentTwoLetterISOLanguageName,
                Tags = FilterParameter as IEnumerable<string>
            };

            // A blank typed text leaves Query unset, so clearing the search removes it from the
            // next request.
            if (!string.IsNullOrWhiteSpace(currentTypedText))
                filterDto.Query = currentTypedText;

            return filterDto;
        }

        #endregion
    }
}
