/*
 * Answers true when a freshly seeded draw from 1 to 99 is a multiple of five, which 19 of the 99
 * values are.
 */
using System;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Services.Implementations
{
    public class FiveFactorInHundredRandomDecision : IAdRandomDecision
    {
        public bool Next()
        {
            return new Random(Guid.NewGuid().GetHashCode()).Next(1, 100) % 5 == 0;
        }
    }
}
