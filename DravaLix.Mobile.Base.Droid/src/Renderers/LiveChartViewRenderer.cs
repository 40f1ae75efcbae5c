/*
 * Hosts a SciChart surface for LiveChartViewControl and feeds it chart data from the messaging
 * service. The IFinancialChart dependency both creates the surface, on the first element change,
 * and receives the candle and tick messages sent from ILiveChartViewModel. Subscriptions start in
 * the constructor, before any element or surface exists, and end in Dispose. The context-only
 * constructor resolves both dependencies from the ServiceLocator and passes them to the main
 * constructor.
 */
using Android.Content;
using DravaLix.Mobile.Base.Droid.LiveChart;
using DravaLix.Mobile.Base.Droid.Renderers;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Controls.LiveChart;
using DravaLix.Mobile.ViewModels.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Practices.Common.Standard.Utility;
using Rg.Plugins.Popup.Extensions;
using SciChart.Charting.Visuals;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(LiveChartViewControl), typeof(LiveChartViewRenderer))]
namespace DravaLix.Mobile.Base.Droid.Renderers
{
    public class LiveChartViewRenderer : ViewRenderer<LiveChartViewControl, SciChartSurface>
    {
        #region Fields

        private readonly IFinancialChart iFinancialChart;
        private readonly IMessaging iMessaging;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="LiveChartViewRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public LiveChartViewRenderer(Context context, IFinancialChart iFinancialChart, IMessaging iMessaging) : base(context) 
        { 
            // Both dependencies go through Guard before they are stored, which happens before
            // SubscribeToEvents uses iMessaging.
            this.iFinancialChart = Guard.ArgumentNotNullAndReturn(iFinancialChart, nameof(iFinancialChart));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
            // Subscribing here means messages can reach iFinancialChart before OnElementChanged
            // has prepared a surface.
            SubscribeToEvents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LiveChartViewRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public LiveChartViewRenderer(Context context) : this(context, ServiceLocator.Resolve<IFinancialChart>(), ServiceLocator.Resolve<IMessaging>()) 
        { 
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Called when [element changed].
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnElementChanged(ElementChangedEventArgs<LiveChartViewControl> e)
        {
            base.OnElementChanged(e);

            // The surface is built only while no native control exists, so a later element change
            // keeps the same surface.
            if (Control == null)
            {
                var sciChart = iFinancialChart.PrepareSurface(Context);
                SetNativeControl(sciChart);
            }
        }

        /// <summary>
        /// Disposes the renderer and unsubscribes from chart messages.
        /// </summary>
        /// <param name="disposing">dispose parameter</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing with the same subscriber and message keys as SubscribeToEvents stops
            // deliveries to a disposed renderer. Exceptions are discarded, and an exception from
            // base.Dispose skips both unsubscribes.
            try
            {
                base.Dispose(disposing);
                this.iMessaging.Unsubscribe<ILiveChartViewModel, KeyValuePair<ChartSettings, List<Candle>>>(this, Constants.Messages.ChartCandlesLoaded);
                this.iMessaging.Unsubscribe<ILiveChartViewModel, Tick>(this, Constants.Messages.ChartTickReceived);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Private Methods

        private void SubscribeToEvents() 
        {
            // The payload pairs the chart settings (Key) with the full candle list (Value); the
            // sender is not used.
            this.iMessaging.Subscribe<ILiveChartViewModel, KeyValuePair<ChartSettings, List<Candle>>>(this, Constants.Messages.ChartCandlesLoaded, (sender, parameters) =>
            {
                var settings = parameters.Key;
                var allCandles = parameters.Value;
                this.iFinancialChart.OnCandlesReceived(allCandles, settings);
            });

            // Each Tick is passed on as received, with no copying or filtering.
            this.iMessaging.Subscribe<ILiveChartViewModel, Tick>(this, Constants.Messages.ChartTickReceived, (sender, lastCandle) =>
            {
                this.iFinancialChart.OnTickReceived(lastCandle);
            });
        }

        /// <summary>
        /// Override event to handle cross-navigation clean-up
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            // With no element, the base detach handling is skipped entirely; only a renderer that
            // still has an element runs it.
            if (this.Element == null)
            {
                return;
            }

            base.OnDetachedFromWindow();
        }

        #endregion
    }
}
