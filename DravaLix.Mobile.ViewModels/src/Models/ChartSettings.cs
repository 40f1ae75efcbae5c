/*
 * Plain holder for a chart's candle period type and an integer precision.
 */
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ViewModels.Models
{
    public class ChartSettings
    {
        public CandlePeriodType CandlePeriodType { get; set; }
        public int Precision { get; set; }
    }
}
