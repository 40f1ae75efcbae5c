/*
 * Single price update for an asset, matched by ProviderAssetCode. Only Last and DateTime cannot be
 * null, and Candle.Update reads Last alone.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class Tick
    {
        // Nullable en el caso de que el proveedor no proveea estos datos.

        public string ProviderAssetCode { get; set; }
        public double? Open { get; set; }
        public double Last { get; set; }
        public double? High { get; set; }
        public double? Low { get; set; }
        public double? Change { get; set; }
        public double? ChangePercent { get; set; }
        public int? Volume { get; set; }
        public DateTime DateTime { get; set; }

        public Tick() { }
        /// <summary>
        /// Sets only the time and the last price, and every optional field stays null.
        /// </summary>
        public Tick(DateTime dateTime, double last)
        {
            DateTime = dateTime;
            Last = last;
        }
    }
}
