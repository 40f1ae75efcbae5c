/*
 * Toggles the calendar notification subscription for one event. The static constructor resolves
 * each service once from ServiceLocator, so they must be registered before the type is first used;
 * a throw there leaves the type unusable for the rest of the run. Each execution flips the model's
 * flag first. It then subscribes or unsubscribes, depending on whether the local subscribed-event
 * store already holds the EventId. On failure it hands a retry to the network-issue service,
 * reverts the flag, shows an alert and logs the error.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Exceptions;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DravaLix.Mobile.ViewModels.Commands
{
    public class NotificationCalendarCommand : DelegateCommand<EventDateModel>
    {
        #region Properties

        private static readonly ISubscribedEventLocalDatabase SubscribedEventLocalDatabase;
        private static readonly IEventDateModelMapper EventDateModelMapper;
        private static readonly ICalendarSubscribedEventNotificationService NotificationManager;
        private static readonly IUserConfigurationService UserConfigurationService;
        private static readonly INetworkIssueUIService NetworkIssueUIService;
        private static readonly IAlertService AlertService;
        private static readonly ILogger Logger;

        #endregion

        #region Constructors

        static NotificationCalendarCommand()
        {
            SubscribedEventLocalDatabase = ServiceLocator.Resolve<ISubscribedEventLocalDatabase>();
            EventDateModelMapper = ServiceLocator.Resolve<IEventDateModelMapper>();
            NotificationManager = ServiceLocator.Resolve<ICalendarSubscribedEventNotificationService>();
            UserConfigurationService = ServiceLocator.Resolve<IUserConfigurationService>();
            NetworkIssueUIService = ServiceLocator.Resolve<INetworkIssueUIService>();
            AlertService = ServiceLocator.Resolve<IAlertService>();
            Logger = ServiceLocator.Resolve<ILogger>();
        }

        public NotificationCalendarCommand() : base(async (eventDate) => {
            await OnNotificationCalendarTapped(eventDate);
        })
        {
        }

        /// <summary>
        /// postCommand may be null. It runs only after the handler's task finishes without
        /// throwing, which includes the case where a failure was caught and reported.
        /// </summary>
        public NotificationCalendarCommand(Action postCommand) : base(async (eventDate) => {
            await OnNotificationCalendarTapped(eventDate);
            postCommand?.Invoke();
        })
        {
        }

        #endregion

        /// <summary>
        /// Call when user tap select an item Notification Calendar
        /// </summary>
        /// <param name="eventDateModel"></param>
        private static async Task OnNotificationCalendarTapped(EventDateModel eventDateModel)
        {
            if (eventDateModel == null)
            {
                return;
            }

            // The flag is flipped before any call so the UI changes at once. ShowErrorAsync flips
            // it back if the operation fails.
            eventDateModel.IsSubscribedToNotification = !eventDateModel.IsSubscribedToNotification;

            // The branch follows the local store, not the flag. Example: the flag is false and no
            // stored entry has this EventId, so the flag becomes true and the subscribe branch
            // runs.
            if ((await SubscribedEventLocalDatabase.GetAsync()).Any(s => s.Id == eventDateModel.EventId))
            {
                try
                {
                    // A false result is turned into a CalendarNotificationException so it reaches
                    // the same catch as thrown errors. The local entry is deleted only after a
                    // successful unsubscribe.
                    if (await NotificationManager.Unsubscribe(eventDateModel.EventId) == false)
                    {
                        throw new CalendarNotificationException($"There was an error unsubscribing to the event {eventDateModel.EventId} with name {eventDateModel.EventName}.");
                    }

                    await SubscribedEventLocalDatabase.DeleteAsync(eventDateModel.EventId);
                }
                catch (Exception ex)
                {
                    // The callback re-runs the whole method with the same model, so it toggles the
                    // flag again from whatever value the flag holds when the callback is invoked.
                    NetworkIssueUIService.CheckNetworkStatus(async () => {
                        await OnNotificationCalendarTapped(eventDateModel);
                    });
                    await ShowErrorAsync(eventDateModel);
                    Logger.LogError(ex);
                }
            }
            else
            {
                try
                {
                    if (await NotificationManager.Subscribe(eventDateModel.EventId) == false)
                    {
                        throw new CalendarNotificationException($"There was an error subscribing to the event {eventDateModel.EventId} with name {eventDateModel.EventName}.");
                    }

                    // The local record is saved only after Subscribe succeeds, and the user
                    // setting is then switched on. Nothing in this class switches the setting off
                    // on unsubscribe.
                    var eventModel = EventDateModelMapper.Convert(eventDateModel);
                    await SubscribedEventLocalDatabase.SaveAsync(eventModel);
                    UserConfigurationService.CalendarNotificationsIsActive = true;
                }
                catch (Exception ex)
                {
                    NetworkIssueUIService.CheckNetworkStatus(async () => {
                        await OnNotificationCalendarTapped(eventDateModel);
                    });
                    await ShowErrorAsync(eventDateModel);
                    Logger.LogError(ex);
                }
            }
        }

        private static async Task ShowErrorAsync(EventDateModel eventDateModel)
        {
            // Undoes the flip made at the start of the handler, so the flag again matches the
            // subscription state, which did not change.
            eventDateModel.IsSubscribedToNotification = !eventDateModel.IsSubscribedToNotification;

            await AlertService.ShowAsync(AppResources.NotificationError, AppResources.NotificationErrorDescription, null);
        }
    }
}
