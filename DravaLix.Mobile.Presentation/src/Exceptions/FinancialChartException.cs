/*
 * Exception type for chart errors that carries only a message.
 */
using System;

namespace DravaLix.Mobile.Presentation.Exceptions
{
    public class FinancialChartException : Exception
    {
        public FinancialChartException(string message) : base(message)
        {
        }
    }
}
