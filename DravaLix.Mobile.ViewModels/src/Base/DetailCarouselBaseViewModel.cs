/*
 * Base for detail screens that page through a list of items received as navigation arguments.
 * InitializeDataAsync copies the args' items into Models and sets CurrentPosition. Every change of
 * CurrentPosition goes through ChangePropertyValue with a callback that calls the subclass's
 * LoadAsync for the new position. Current and GetByPosition read from Models, and ShareItemCommand
 * hands its work to the subclass's OnShareItem.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Base
{
    public abstract class DetailCarouselBaseViewModel<TModel, TArgs> : BaseViewModel
        where TModel : BindableBase, new()
        where TArgs : INavigationArgs<TModel>
    {
        #region Fields                  

        protected readonly ILogger iLogger;        
        private readonly IAdRandomDecision iAdRandomDecision;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly IInterstitialAdManager iInterstitialAdManager;

        private DelegateCommand shareItemCommand;

        private int currentPosition;
        private ObservableCollection<TModel> models;
        #endregion

        #region Properties

        public ObservableCollection<TModel> Models
        {
            get { return models; }
            private set { ChangePropertyValue(ref models, value, nameof(Models)); }
        }        

        public ICommand ShareItemCommand => shareItemCommand;

        /// <summary>
        /// Null before Models has been set, since TModel is bound to the class BindableBase.
        /// </summary>
        protected TModel Current
        {
            get
            {
                if (Models == null)
                    return default(TModel);

                return Models[CurrentPosition];
            }  
        }

        public int CurrentPosition
        {
            get { return currentPosition; }
            set { ChangePropertyValue(ref currentPosition, value, nameof(CurrentPosition), async () => await LoadAsync(value)); }
        }
        #endregion

        #region Constructor

        protected DetailCarouselBaseViewModel(
            ILogger iLogger,
            IAdRandomDecision iAdRandomDecision,
            IViewModelsConfiguration iViewModelsConfiguration,
            IInterstitialAdManager iInterstitialAdManager)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iAdRandomDecision = Guard.ArgumentNotNullAndReturn(iAdRandomDecision, nameof(iAdRandomDecision));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iInterstitialAdManager = Guard.ArgumentNotNullAndReturn(iInterstitialAdManager, nameof(iInterstitialAdManager));

            InitializeCommands();
        }

        #endregion

        #region Methods

        public override async Task<bool> InitializeDataAsync(object parameter = null)
        {
            // Reset first, so a call with unusable arguments reports false even after an earlier
            // successful load.
            IsLoaded = false;

            if (parameter is TArgs args)
            {
                if (args.Result.IsNullOrEmpty() == false)
                {
                    // Models is replaced before CurrentPosition is set, so the LoadAsync callback
                    // reads the new collection.
                    this.Models = args.Result.ToObservableCollection();
                    CurrentPosition = args.CurrentPosition;                    
                    // currentPosition starts at 0, so when the args ask for position 0 the first
                    // item is loaded here and awaited directly.
                    if (CurrentPosition == 0)
                    {
                        await LoadAsync(CurrentPosition);
                    }                    

                    IsLoaded = true;
                }
            }

            // Example: a null parameter, a parameter of another type, or args with an empty Result
            // all return false and leave Models as it was.
            return IsLoaded;
        }

        private void InitializeCommands()
        {
            // Created once from the constructor; the actual work is left to the subclass's
            // OnShareItem.
            shareItemCommand = new DelegateCommand(async () =>
            await OnShareItem());            
        }

        /// <summary>
        /// Called with the position from the CurrentPosition setter and from InitializeDataAsync.
        /// </summary>
        protected abstract Task LoadAsync(int position);

        protected abstract Task OnShareItem();

        /// <summary>
        /// Empty override, so this hook does nothing for carousel screens.
        /// </summary>
        protected override void TrackScreen()
        {
        }

        /// <summary>
        /// Returns the item when 0 &lt;= index &lt; Models.Count and null otherwise; with three
        /// items, indexes -1 and 3 both give null, as does a null or empty Models.
        /// </summary>
        protected TModel GetByPosition(int index)
        {
            if (Models.IsNullOrEmpty() == false
                && index > -1
                && index < Models.Count)
            {
                return Models[index];
            }

            return default(TModel);
        }

        #endregion

    }
}
