/*
 * Shows event dates in a swipeable detail carousel and lets the user share the current event's
 * link. When a position loads, its HTML is styled once and cached on the model, and the title
 * becomes a relative time only if that position is the current one. Every loaded position with a
 * country code and an event name is reported as an analytics screen view.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Analytics;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Threading.Tasks;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
	public class CalendarDetailCarouselViewModel : DetailCarouselBaseViewModel<EventDateModel, EventDateNavigationDto>
	{
		private readonly IShare iShare;
		private readonly IHtmlStylerService iHtmlStylerService;

		public CalendarDetailCarouselViewModel(ILogger iLogger,
											   IAdRandomDecision iAdRandomDecision,
											   IViewModelsConfiguration iViewModelsConfiguration,
											   IInterstitialAdManager iInterstitialAdManager,
											   IHtmlStylerService iHtmlStylerService,
											   IShare iShare)
											   : base(iLogger,
													  iAdRandomDecision,
													  iViewModelsConfiguration,
													  iInterstitialAdManager)
		{
			this.iShare = Guard.ArgumentNotNullAndReturn(iShare, nameof(iShare));
			this.iHtmlStylerService = Guard.ArgumentNotNullAndReturn(iHtmlStylerService, nameof(iHtmlStylerService));
		}

		#region Override Methods

		protected override async Task LoadAsync(int position)
		{
			EventDateModel model = GetByPosition(position);
			if (model != null)
			{
				// Styling is cached on the model, so swiping back to an event does not style its
				// HTML again.
				if (model.DisplayedContent == null)
				{
					model.DisplayedContent = iHtmlStylerService.ApplyStyle(model.HtmlContent);
				}

				if (position == CurrentPosition)
				{
					Title = GetTitle(model.DateUtc);
				}

				Track(model);
			}

			// The work above is synchronous, so this await completes immediately.
			await Task.FromResult(0);
		}

		private string GetTitle(DateTime dateTime)
		{
			string elapsedText = string.Empty;
			// A positive span means the event is still ahead and uses the "in" format. A span of
			// zero or less uses the "ago" format.
			TimeSpan elapsed = dateTime.Subtract(DateTime.UtcNow);
			string timeFormat = elapsed.Ticks > 0 ? AppResources.TimeInFormat : AppResources.TimeAgoFormat;

			// Only the non-zero day, hour and minute parts are appended, and seconds are dropped.
			// An event 1 day and 2 hours ahead yields the day and hour parts only. An event under
			// a minute away leaves the text empty.
			TimeSpan elapsedDuration = elapsed.Duration();
			if (elapsedDuration.Days > 0)
			{
				elapsedText += $" {elapsedDuration.Days}{AppResources.Days}";
			}
			if (elapsedDuration.Hours > 0)
			{
				elapsedText += $" {elapsedDuration.Hours}{AppResources.Hour}";
			}
			if (elapsedDuration.Minutes > 0)
			{
				elapsedText += $" {elapsedDuration.Minutes}{AppResources.Minute}";
			}

			return string.Format(timeFormat, elapsedText.TrimStart(' '));
		}

		protected override async Task OnShareItem()
		{
			ShareTextRequest shareTextRequest = new ShareTextRequest
			{
				Title = $"{AppResources.Share} {AppResources.Event.ToLower()}",
				Uri = Current.Url,
			};

			await this.iShare.RequestAsync(shareTextRequest);
		}

		#endregion

		#region Methods
		protected void Track(EventDateModel model)
		{
			// Events without a country code or an event name are not tracked.
			if (model != null && !string.IsNullOrEmpty(model.CountryCode) && !string.IsNullOrEmpty(model.EventName))
			{
				string suffix = $" {model.CountryCode} - Event";
				string title = model.EventName.TrimmingChars(100, suffix);

				Analytics.Current.TrackScreen(title, false);
			}
		}
		#endregion
	}
}
