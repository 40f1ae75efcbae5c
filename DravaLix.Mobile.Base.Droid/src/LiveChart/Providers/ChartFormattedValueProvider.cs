/*
 * Formats the value an annotation displays, such as the chart's price marker, as text with a fixed
 * number of decimals.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using DravaLix.Mobile.Base.Droid.Extensions;
using DravaLix.Mobile.Presentation.Chart.Implementations;
using DravaLix.Mobile.Presentation.Controls.LiveChart;
using DravaLix.Mobile.ViewModels.Models;
using Java.Lang;
using SciChart.Charting.Visuals.Axes;
using System;

namespace DravaLix.Mobile.Base.Droid.LiveChart.Providers
{
    public class ChartFormattedValueProvider : Java.Lang.Object, SciChart.Charting.Visuals.Annotations.IFormattedValueProvider
    {

        #region Attributes

        /// <summary>
        /// The number of decimal places. FinancialChart passes the axis precision plus one.
        /// </summary>
        private readonly int precision;

        #endregion

        #region Constructor

        public ChartFormattedValueProvider(
            int precision)
        {
            this.precision = precision;
        }

        #endregion

        #region IFormattedValueProvider implementation

        /// <summary>
        /// Returns null when there is no axis info or no data value. Otherwise the value must be a
        /// Java Double and is formatted with exactly precision decimals, so precision 2 turns 1.5
        /// into 1.50.
        /// </summary>
        public ICharSequence FormatValueFormatted(AxisInfo axisInfo)
        {
            ICharSequence charSequence = null;

            if (axisInfo != null)
            {
                Java.Lang.IComparable comparable = axisInfo.DataValue;

                if (comparable != null)
                {
                    charSequence = comparable.ToCharSequence(precision);
                }
            }

            return charSequence;
        }

        #endregion

    }

}
