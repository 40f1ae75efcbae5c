/*
 * Chart contract that is fed data: a batch of candles together with display settings, or a single
 * tick.
 */
namespace DravaLix.Mobile.Presentation.Controls.LiveChart
{
    using System.Collections.Generic;
    using DravaLix.Mobile.Domain.Entities;
    using DravaLix.Mobile.ViewModels.Models;

    public interface IFinancialChartBase
    {
        void OnCandlesReceived(List<Candle> candles, ChartSettings settings);

        void OnTickReceived(Tick tick);
    }
}
