// Stand-in for X.Common's queryable extensions.
using System.Linq.Expressions;

namespace Melrinix.X.Common.Core.Extensions;

public static class QueryableExtensions
{
    public static IQueryable<T> ConditionalWhere<T>(this IQueryable<T> queryable, bool condition,
        Expression<Func<T, bool>> predicate)
        => condition ? queryable.Where(predicate) : queryable;

    public static IQueryable<T> ConditionalWhere<T>(this IQueryable<T> queryable, bool condition,
        Expression<Func<T, bool>> whenTrue, Expression<Func<T, bool>> whenFalse)
        => queryable.Where(condition ? whenTrue : whenFalse);
}
