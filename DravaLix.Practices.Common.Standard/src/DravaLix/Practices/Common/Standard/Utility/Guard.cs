/*
 * Argument checks that throw when a value breaks a rule and otherwise return nothing, except
 * ArgumentNotNullAndReturn, which hands the value back. The whitespace, empty-sequence and return
 * checks each call ArgumentNotNull first, so a null value in those raises ArgumentNullException
 * before any other test. ArgumentWithMinCount builds on ArgumentNotNullOrEmpty, so it inherits
 * both the null and the empty checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DravaLix.Practices.Common.Standard.Utility
{
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentNotNullOrWhiteSpace(string argumentValue, string argumentName)
        {
            // Runs first so null gives ArgumentNullException; only non-null blank strings such as
            // "" or "   " reach the ArgumentException below.
            ArgumentNotNull(argumentValue, argumentName);

            if (string.IsNullOrWhiteSpace(argumentValue))
            {
                throw new ArgumentException(argumentName);
            }
        }

        public static void ArgumentNotNullOrEmpty<T>(IEnumerable<T> argumentValue, string argumentName)
        {
            ArgumentNotNull(argumentValue, argumentName);

            // Any stops after the first element, so a lazy sequence is read at most one item here.
            if (!argumentValue.Any())
            {
                throw new ArgumentException(argumentName);
            }
        }

        /// <summary>
        /// The class constraint lets a caller check and assign in one expression, such as field =
        /// Guard.ArgumentNotNullAndReturn(value, "value").
        /// </summary>
        public static T ArgumentNotNullAndReturn<T>(T argumentValue, string argumentName) where T : class
        {
            ArgumentNotNull(argumentValue, argumentName);

            return argumentValue;
        }

        /// <summary>
        /// A null bound is not checked, and with both null nothing is checked. Bounds are
        /// inclusive: min 0 and max 10 accept 0 and 10 but throw InvalidOperationException for
        /// 10.5. The messages show the value and bounds, not argumentName.
        /// </summary>
        public static void ArgumentInRange(double argumentValue, string argumentName, double? min, double? max = null)
        {
            if (max != null && min != null && (argumentValue < min.Value || argumentValue > max))
            {
                throw new InvalidOperationException(string.Format("the {0} must be greater than {1} and less than {2}", argumentValue, min.Value, max.Value));
            }
            if (max == null && min != null && argumentValue < min.Value)
            {
                throw new InvalidOperationException(string.Format("the {0} must be greater than {1}", argumentValue, min.Value));
            }
            if (max != null && min == null && argumentValue > max.Value)
            {
                throw new InvalidOperationException(string.Format("the {0} must be less than {1}", argumentValue, max.Value));
            }
        }

        public static void ArgumentWithMinCount<T>(IEnumerable<T> argumentValue, int minCount, string argumentName)
        {
            // An empty sequence throws ArgumentException here even when minCount is zero or less;
            // Count() then reads the whole sequence, so with minCount 3 a two-item list throws
            // ArgumentOutOfRangeException.
            ArgumentNotNullOrEmpty(argumentValue, argumentName);

            if (argumentValue.Count() < minCount)
            {
                throw new ArgumentOutOfRangeException(argumentName);
            }
        }

        /// <summary>
        /// Ensure passed value argument is of specific type
        /// Usefull for generic arguments
        /// </summary>
        public static void ArgumentEqualType<T>(object argumentValue, string argumentName)
        {
            // Compares the exact runtime type, so an instance of a subclass of T fails.
            if (argumentValue.GetType() != typeof(T))
            {
                throw new ArgumentException(argumentName);
            }
        }

        /// <summary>
        /// Ensure argument type is of specific type provided
        /// </summary>
        /// <param name="argumentName">Name of the argument</param>
        public static void ArgumentEqualType<T, G>(string argumentName)
        {
            // Only the two type arguments are compared and no value is inspected, so T = object
            // with G = string fails even though string converts to object.
            if (typeof(G) != typeof(T))
            {
                throw new ArgumentException(argumentName);
            }
        }
    }
}
