/*
 * Applies each expression predicate through Queryable.Where, so a query provider receives them as
 * successive AND filters, while null predicates leave the query unchanged.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace System.Linq
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> Where<T>(this IQueryable<T> iQueryable, IEnumerable<Expression<Func<T, bool>>> predicates)
        {            
            var result = iQueryable;

            if (predicates != null)
            {
                foreach (var predicate in predicates)
                    result = result.Where(predicate);
            }

            return result;
        }
    }
}
