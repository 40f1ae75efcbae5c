namespace DravaLix.Mobile.ViewModels.Base
{
    using DravaLix.Mobile.Framework.Analytics;
    using DravaLix.Mobile.ViewModels.Commands;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;

    public abstract class BaseViewModel
        : BindableBase, IDisposable
    {
        private string title;
        private string icon;
        private bool isLoaded;
        private bool isRefreshing;
        private DelegateCommand refreshDataCommand;

        public string Title
        {
            get { return title; }
            set { ChangePropertyValue(ref title, value); }
        }

        public string Icon
        {
            get { return icon; }
            set { ChangePropertyValue(ref icon, value); }
        }

        public bool IsLoaded
        {
            get { return isLoaded; }
            set { ChangePropertyValue(ref isLoaded, value); }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { ChangePropertyValue(ref isRefreshing, value); }
        }

        public virtual ICommand RefreshDataCommand
        {
            get { return refreshDataCommand; }
        }

        protected BaseViewModel()
        {
            InitializeCommands();
        }

        /// <summary>
        /// Gets called when the UI page of a ViewModel appears
        /// </summary>
        /// <remarks>
        /// Shortcoming:
        /// When the validity of data pulled from alternate sources changes state, this method is not triggered.
        /// In this scenario, one should handle the conditions to reload the data
        /// </remarks>
        public virtual async Task OnAppearing()
        {
            // Data loads only once; after a successful load, later appearances only track the
            // screen.
            if (!isLoaded)
            {
                // A false result leaves IsLoaded unset, so the next appearance retries the load.
                IsLoaded = await InitializeDataAsync();
            }

            // The screen view is logged only once data is loaded, so a failed load is never
            // tracked.
            if (isLoaded)
            {
                TrackScreen();
            }
        }

        /// <summary>
        /// Gets called when the UI page of a ViewModel diapears
        /// </summary>
        public virtual void OnDisappearing()
        {
        }

        /// <summary>
        /// Gets called when the class is disposed
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing runs the same cleanup as leaving the page, so overrides of OnDisappearing
            // cover both.
            OnDisappearing();
        }

        public virtual Task OnReturnFromView(object parameter = null)
        {
            return Task.CompletedTask;
        }

        public abstract Task<bool> InitializeDataAsync(object parameter = null);

        protected virtual void TrackScreen()
        {
            Analytics.Current.TrackScreen(GetType().Name, true);
        }

        private void InitializeCommands()
        {
            // Refresh reloads data but leaves IsLoaded and IsRefreshing unchanged; the task is
            // awaited only inside the command.
            refreshDataCommand = new DelegateCommand(async () =>
            {
                await InitializeDataAsync();
            });
        }
    }
}
