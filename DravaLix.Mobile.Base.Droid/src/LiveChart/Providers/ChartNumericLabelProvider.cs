/*
 * Formats both Y-axis tick labels and cursor readouts with the same fixed number of decimals, so
 * the two always match.
 */
using System;
using DravaLix.Mobile.Base.Droid.Extensions;
using Java.Lang;

namespace DravaLix.Mobile.Base.Droid.LiveChart.Providers
{

    public class ChartNumericLabelProvider : SciChart.Charting.Numerics.LabelProviders.NumericLabelProvider
    {

        #region Attributes

        private readonly int precision;

        #endregion

        #region Constructor

        public ChartNumericLabelProvider(
            int precision)
        {
            this.precision = precision;
        }

        #endregion

        #region NumericLabelProvider override

        public override ICharSequence FormatCursorLabelFormatted(Java.Lang.IComparable dataValue)
        {
            // dataValue goes straight to the conversion, which reads it as a Java Double. With
            // precision 3, the value 1.5 shows as 1.500.
            return dataValue.ToCharSequence(precision);
        }

        public override ICharSequence FormatLabelFormatted(Java.Lang.IComparable dataValue)
        {
            // Uses the same format as the cursor labels, so axis ticks and cursor values line up
            // digit for digit.
            return dataValue.ToCharSequence(precision);
        }

        #endregion

    }

}
