/*
 * Backs the settings screen: the local time zone and calendar notification switches, removal of
 * every calendar notification, a support link and the app language. Switch values come from user
 * configuration on each appearance and are written back when toggled, and the notification switch
 * subscribes or unsubscribes every event in the subscribed event store. Unsubscribing all asks for
 * confirmation, turns the switch off and sets mustRemoveAtCancel so that the unsubscribe pass also
 * empties the store. The language row opens a picker, and the code it returns is saved to the
 * settings store and shown as a translated name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class SettingsViewModel : BaseLazyViewModel
    {
        #region Dependency injection properties

        private readonly IImageResourcesMapper iImageResourceMapper;
        private readonly ISubscribedEventLocalDatabase iSubscribedEventLocalDatabase;
        /// <summary>
        /// Subscribes and unsubscribes calendar events using the Id of each entry in the subscribed
        /// event store.
        /// </summary>
        private readonly ICalendarSubscribedEventNotificationService iNotificationManager;
        private readonly IUserConfigurationService iUserConfigurationService;
        private readonly IEmailService iEmailService;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly IAlertService iAlertService;
        private readonly IDeviceInfoService iDeviceInfoService;
        private readonly IAppInfoService iAppInfoService;
        private readonly INavigationService iNavigationService;
        private readonly ISettingsLocalDatabase iSettingsLocalDatabase;
        private readonly IAppResourceManager iAppResourceManager;
        private readonly IBrowser iBrowser;
        private readonly IAppConfiguration iAppConfiguration;

        #endregion

        #region Commands

        private DelegateCommand unsubscribeAllNotificationsCommand;
        public ICommand SelectCultureTappedCommand => selectCultureTappedCommand;
        public ICommand UnsubscribeAllNotificationsCommand => unsubscribeAllNotificationsCommand;
        public ICommand ContactSupportCommand => contactSupportCommand;
        public ICommand LocatimezoneToggledCommand => locatimezoneToggledCommand;
        public ICommand CalendarNotificationsToggledCommand => calendarNotificationsToggledCommand;

        private DelegateCommand contactSupportCommand;
        private DelegateCommand locatimezoneToggledCommand;
        private DelegateCommand calendarNotificationsToggledCommand;
        private DelegateCommand selectCultureTappedCommand;

        #endregion

        #region Bindable properties

        private bool localtimezoneIsActive;
        /// <summary>
        /// Bound to the notification switch. RemoveAndDeactivateCalendarNotifications also sets it
        /// to false in code.
        /// </summary>
        private bool calendarNotificationsIsActive;
        /// <summary>
        /// True while the subscribed event store holds any entry. It is refreshed on each
        /// appearance and set to false after a confirmed unsubscribe-all.
        /// </summary>
        private bool hasActiveNotifications;
        /// <summary>
        /// Set only by RemoveAndDeactivateCalendarNotifications, and cleared by
        /// UnsubscribeAllCalendarNotifications after it empties the store. A plain switch-off
        /// leaves it false, so the stored events survive and switching back on resubscribes them.
        /// </summary>
        private bool mustRemoveAtCancel;
        private string selectedLanguageName;
        /// <summary>
        /// Found once at construction from the default thread culture. OnReturnFromView does not
        /// update it when another language is picked.
        /// </summary>
        private AppLanguageItem currentLanguage;

        public bool LocaltimezoneIsActive
        {
            get => localtimezoneIsActive;
            set => ChangePropertyValue(ref localtimezoneIsActive, value);
        }

        public bool CalendarNotificationsIsActive
        {
            get => calendarNotificationsIsActive;
            set => ChangePropertyValue(ref calendarNotificationsIsActive, value);
        }

        public bool HasActiveNotifications {
            get => hasActiveNotifications;
            set => ChangePropertyValue(ref hasActiveNotifications, value);
        }

        /// <summary>
        /// Display name of the language, looked up in the translations under "OriginalName_" plus a
        /// culture code.
        /// </summary>
        public string SelectedLanguageName {
            get => selectedLanguageName;
            set => ChangePropertyValue(ref selectedLanguageName, value);
        }

        #endregion

        public SettingsViewModel(
            IImageResourcesMapper iImageResourceMapper,
            ISubscribedEventLocalDatabase iSubscribedEventLocalDatabase,
            ICalendarSubscribedEventNotificationService iNotificationManager,
            IUserConfigurationService iUserConfigurationService,
            IEmailService iEmailService,
            IViewModelsConfiguration iViewModelsConfiguration,
            IAlertService iAlertService,
            IDeviceInfoService iDeviceInfoService,
            IAppInfoService iAppInfoService,
            INavigationService iNavigationService,
            ISettingsLocalDatabase iSettingsLocalDatabase,
            IAppResourceManager iAppResourceManager,
            IBrowser iBrowser,
            IAppConfiguration iAppConfiguration)
        {

            this.iImageResourceMapper = Guard.ArgumentNotNullAndReturn(iImageResourceMapper, nameof(iImageResourceMapper));
            this.iSubscribedEventLocalDatabase = Guard.ArgumentNotNullAndReturn(iSubscribedEventLocalDatabase, nameof(iSubscribedEventLocalDatabase));
            this.iNotificationManager = Guard.ArgumentNotNullAndReturn(iNotificationManager, nameof(iNotificationManager));
            this.iUserConfigurationService = Guard.ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
            this.iEmailService = Guard.ArgumentNotNullAndReturn(iEmailService, nameof(iEmailService));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iDeviceInfoService = Guard.ArgumentNotNullAndReturn(iDeviceInfoService, nameof(iDeviceInfoService));
            this.iAppInfoService = Guard.ArgumentNotNullAndReturn(iAppInfoService, nameof(iAppInfoService));
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            this.iSettingsLocalDatabase = Guard.ArgumentNotNullAndReturn(iSettingsLocalDatabase, nameof(iSettingsLocalDatabase));
            this.iAppResourceManager = Guard.ArgumentNotNullAndReturn(iAppResourceManager, nameof(iAppResourceManager));
            this.iBrowser = Guard.ArgumentNotNullAndReturn(iBrowser, nameof(iBrowser));
            this.iAppConfiguration = Guard.ArgumentNotNullAndReturn(iAppConfiguration, nameof(iAppConfiguration));

            // Both flags start cleared. The notification flag is checked against the store again
            // on each OnAppearing.
            HasActiveNotifications = false;
            mustRemoveAtCancel = false;

            // Properties come first, and InitializeProperties reads the configuration and resource
            // manager fields assigned above.
            InitializeProperties();
            InitializeCommands();
        }

        public override async Task OnAppearing()
        {
            await base.OnAppearing();
            // Read on every appearance so that changes made to the store while the page was away
            // are picked up.
            var result = await iSubscribedEventLocalDatabase.GetAsync();
            HasActiveNotifications = result.Any();
            // Settings
            LocaltimezoneIsActive = iUserConfigurationService.LocaltimezoneIsActive;
            CalendarNotificationsIsActive = iUserConfigurationService.CalendarNotificationsIsActive;
        }

        private void InitializeCommands()
        {
            unsubscribeAllNotificationsCommand = new DelegateCommand(async () => await OnUnsubscribeAllNotifications());
            contactSupportCommand = new DelegateCommand(async () => await OnContactSupport());
            locatimezoneToggledCommand = new DelegateCommand(async () => await OnLocalTimezoneSettingToggled());
            calendarNotificationsToggledCommand = new DelegateCommand(async () => await OnCalendarNotificationSettingToggled());
            selectCultureTappedCommand = new DelegateCommand(async () => await OnItemTapped());
        }

        public override async Task OnReturnFromView(object parameter = null)
        {
            // The language picker hands back a culture code as a string. Any other parameter, or
            // none, changes nothing.
            var selectedCulture = parameter as string;

            if (selectedCulture != null)
            {
                // Matching ignores case through ToLower, so "EN-us" finds a configured "en-US". A
                // code with no configured language is ignored.
                var newlyCurrentLanguage = iViewModelsConfiguration.AppLanguages.FirstOrDefault(x => x.Code.ToLower() == selectedCulture.ToLower());
                if (newlyCurrentLanguage != null)
                {
                    // Saves both the Id and the Code of the matched language. The display name
                    // uses the code as it was passed back, not the configured spelling.
                    await iSettingsLocalDatabase.SaveAsync(new SettingsApp { LanguageId = newlyCurrentLanguage.Id, LanguageCode = newlyCurrentLanguage.Code });
                    SelectedLanguageName = iAppResourceManager.GetTransalation("OriginalName_" + selectedCulture);
                }
            }
        }
        /// <summary>
        /// There is no data to load here; the store and the configuration are read in OnAppearing
        /// instead.
        /// </summary>
        public override Task<bool> InitializeDataAsync(object parameter)
        {
            return Task.FromResult(true);
        }

        #region Toggles

        /// <summary>
        /// Only copies the bound value into user configuration; nothing else in this class reacts
        /// to the time zone switch.
        /// </summary>
        private async Task OnLocalTimezoneSettingToggled()
        {
            iUserConfigurationService.LocaltimezoneIsActive = LocaltimezoneIsActive;
        }

        /// <summary>
        /// Stores the new value, then walks every stored event: switching on subscribes each one
        /// and switching off unsubscribes each one. Switching off keeps the store's entries unless
        /// mustRemoveAtCancel is set.
        /// </summary>
        private async Task OnCalendarNotificationSettingToggled()
        {
            iUserConfigurationService.CalendarNotificationsIsActive = CalendarNotificationsIsActive;

            if (CalendarNotificationsIsActive)
            {
                await SubscribeAllCalendarNotifications();
            }
            else
            {
                await UnsubscribeAllCalendarNotifications();
            }
        }

        private async Task OnUnsubscribeAllNotifications()
        {
            // Asks for confirmation first. True, from the Confirm button, goes ahead, while Cancel
            // leaves everything untouched.
            var userConfirmed = await iAlertService.ShowAsync(AppResources.Settings, AppResources.AlertCancellAllNotifications, AppResources.Confirm, AppResources.Cancel);
            if (userConfirmed)
            {
                await RemoveAndDeactivateCalendarNotifications();
                // Cleared right away, because the store is emptied either by the direct call or by
                // the toggled command path described on the method below.
                HasActiveNotifications = false;
            }
        }

        /// <summary>
        /// Switching the bound toggle off fires the toggled command. That unsubscribes every event
        /// and, because of the flag set here, then clears the local store. A toggle already off
        /// fires nothing, so the events are unsubscribed and cleared here.
        /// </summary>
        private async Task RemoveAndDeactivateCalendarNotifications()
        {
            // Read before the next line overwrites it; only this captured value tells which path
            // will clear the store.
            var alreadyOff = !CalendarNotificationsIsActive;
            CalendarNotificationsIsActive = false;
            // Also written directly, so configuration is off even on the path where no toggled
            // command fires.
            iUserConfigurationService.CalendarNotificationsIsActive = false;
            // Consumed by UnsubscribeAllCalendarNotifications on whichever path runs it.
            mustRemoveAtCancel = true;
            if (alreadyOff)
            {
                await UnsubscribeAllCalendarNotifications();
            }
        }

        #endregion

        private async Task OnContactSupport()
        {
            await iBrowser.OpenAsync(iAppConfiguration.ContactSupportUrl);
        }

        private async Task UnsubscribeAllCalendarNotifications()
        {
            // Events are unsubscribed one at a time, each awaited before the next. An empty store
            // goes straight to the flag check.
            var events = await iSubscribedEventLocalDatabase.GetAsync();
            foreach (var item in events)
            {
                await iNotificationManager.Unsubscribe(item.Id);
            }

            // Only the unsubscribe-all path clears the store, and the flag is reset so that a
            // later plain switch-off keeps the entries. Example: unsubscribing all with three
            // stored events unsubscribes three, then empties the store.
            if (mustRemoveAtCancel)
            {
                await iSubscribedEventLocalDatabase.ClearAsync();
                mustRemoveAtCancel = false;
            }
        }

        private async Task SubscribeAllCalendarNotifications()
        {
            // Resubscribes from the same store, so it depends on a plain switch-off having kept
            // the entries.
            var events = await iSubscribedEventLocalDatabase.GetAsync();
            foreach (var item in events)
            {
                await iNotificationManager.Subscribe(item.Id);
            }
        }

        private void InitializeProperties()
        {
            Title = AppResources.Settings;
            Icon = iImageResourceMapper.Convert(ImageResources.Settings, ImageType.Tab_Icon);

            // The default thread culture's IETF tag must match a configured language code exactly,
            // with case included. If nothing matches, currentLanguage is null and the next line
            // throws while the view model is being built.
            currentLanguage = iViewModelsConfiguration.AppLanguages.FirstOrDefault(x => x.Code == CultureInfo.DefaultThreadCurrentCulture.IetfLanguageTag);
            SelectedLanguageName = iAppResourceManager.GetTransalation("OriginalName_" + currentLanguage.Code);
        }

        /// <summary>
        /// Runs when the language row is tapped; the picker's choice comes back through
        /// OnReturnFromView.
        /// </summary>
        private async Task OnItemTapped()
        {
            // The saved language code preselects the current choice. When no settings are stored
            // yet, null is passed and the picker falls back to the current culture.
            await iNavigationService.NavigateToAsync<LanguageSelectorViewModel>((await iSettingsLocalDatabase.GetAsync())?.LanguageCode, true);
        }

    }
}
