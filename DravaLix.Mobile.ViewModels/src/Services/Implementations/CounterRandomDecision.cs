/*
 * Answers true once every AdCounterRandom calls by counting down from the configured value and
 * refilling the count when it reaches zero.
 */
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Services.Implementations
{
    public class CounterRandomDecision : IAdRandomDecision
    {
        #region Dependency Injection Properties

        private readonly IViewModelsConfiguration configuration;

        #endregion

        /// <summary>
        /// Calls left before the next true. With AdCounterRandom 3, the first and second calls give
        /// false, and the third gives true and refills the count to 3.
        /// </summary>
        private int counter;

        public CounterRandomDecision(IViewModelsConfiguration configuration)
        {
            this.configuration = Guard.ArgumentNotNullAndReturn(configuration, nameof(configuration));
            ResetCounter();
        }

        private void ResetCounter()
        {
            counter = configuration.AdCounterRandom;
        }

        public bool Next()
        {
            counter--;
            if (counter == 0)
            {
                ResetCounter();
                return true;
            }
            return false;
        }
    }
}
