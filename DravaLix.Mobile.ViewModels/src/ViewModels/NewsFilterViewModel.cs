/*
 * Drives the news tag filter screen. It loads the selectable tags once, marks the ones whose
 * CategoryName appears in the list passed in, and lets taps toggle a single tag or clear them all.
 * The tags come from the configured default news tag list, fetched by id from the tag service.
 * Tags with blank names are dropped, and the rest are mapped and sorted by descending Order. Tags
 * is the state shared by both commands; it stays null until InitializeDataAsync runs, so the
 * commands need that call to have happened first.
 */
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Practices.Common.Standard.Utility;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class NewsFilterViewModel : BaseFilterViewModel
    {
        #region Dependencies

        readonly IViewModelsConfiguration iViewModelsConfiguration;
        readonly ITagModelMapper iTagModelMapper;
        readonly ITagService iTagService;

        #endregion

        #region Properties

        #region Settings

        ObservableCollection<TagFilteredModel> tags;

        public ObservableCollection<TagFilteredModel> Tags
        {
            get
            {
                return tags;
            }

            set
            {
                ChangePropertyValue(ref tags, value);
            }
        }

        #endregion

        #region Commands

        DelegateCommand<TagFilteredModel> itemTappedCommand;
        DelegateCommand clearAllTappedCommand;

        #endregion

        public override System.Windows.Input.ICommand ItemTappedCommand { get { return itemTappedCommand; } }
        public override System.Windows.Input.ICommand ClearAllTappedCommand { get { return clearAllTappedCommand; } }

        #endregion

        #region Constructor

        public NewsFilterViewModel(
            IViewModelsConfiguration iViewModelsConfiguration,
            INavigationService iNavigationService,
            ITagModelMapper iTagModelMapper,
            ITagService iTagService
        )
            : base(iNavigationService)
        {
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iTagModelMapper = Guard.ArgumentNotNullAndReturn(iTagModelMapper, nameof(iTagModelMapper));
            this.iTagService = Guard.ArgumentNotNullAndReturn(iTagService, nameof(iTagService));

            InitializeCommands();
        }

        #endregion

        #region Methods Implemented from Viewmodel

        /// <summary>
        /// Tags is fetched only on the first call and reused afterwards, so the same instances
        /// carry their IsSelected state across visits. This method only sets selections and never
        /// clears them, so a tag selected in an earlier call stays selected.
        /// </summary>
        public override async Task<bool> InitializeDataAsync(object parameter)
        {
            // Get Tags if necessary (omit network call if possible)
            if (Tags == null)
            {
                Tags = (await GetTagsFilter()).ToObservableCollection();
            }

            // A parameter that is not a sequence of strings leaves every tag as it was. Matching
            // compares each tag's CategoryName with the passed strings exactly.
            var selectedTags = parameter as IEnumerable<string>;
            if (selectedTags != null && !selectedTags.IsNullOrEmpty())
            {
                foreach (var tagModel in Tags)
                {
                    if (selectedTags.Contains(tagModel.CategoryName))
                    {
                        tagModel.IsSelected = true;
                    }
                }
            }

            return true;
        }

        #endregion

        #region Private Methods

        void InitializeCommands()
        {
            itemTappedCommand = new DelegateCommand<TagFilteredModel>(OnTagTapped);
            clearAllTappedCommand = new DelegateCommand(OnClearAllTapped);
        }

        /// <summary>
        /// Example: the configured list holds ids A, B and C. If the service returns three tags and
        /// one has a whitespace-only name, the other two are mapped and returned with the highest
        /// Order first. The query is deferred and runs when the caller enumerates it.
        /// </summary>
        async Task<IEnumerable<TagFilteredModel>> GetTagsFilter()
        {
            var tagIds = iViewModelsConfiguration.DefaultNewsTagList.Select(x => x.Id).ToList();

            var tags = await iTagService.GetAllAsync(tagIds);

            return tags
                .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                .Select(x => iTagModelMapper.Convert(x))
                .OrderByDescending(x => x.Order);
        }

        /// <summary>
        /// Flips the tapped model, then copies the new state onto the Tags entry with the same Id.
        /// When the tapped object is itself that entry, the copy changes nothing. When it is a
        /// different object, the copy keeps the list in step.
        /// </summary>
        void OnTagTapped(TagFilteredModel tag)
        {
            tag.IsSelected = !tag.IsSelected;

            var currentTag =
                Tags.FirstOrDefault(x => x.Id == tag.Id);
            if (currentTag != null)
            {
                currentTag.IsSelected = tag.IsSelected;
            }
        }

        /// <summary>
        /// Clears every tag's selection in place, without replacing the collection.
        /// </summary>
        void OnClearAllTapped()
        {
            foreach (var tag in Tags)
            {
                tag.IsSelected = false;
            }
        }

        #endregion
    }
}
