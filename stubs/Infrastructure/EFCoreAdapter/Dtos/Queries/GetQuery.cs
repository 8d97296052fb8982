// Stand-in for X.Common's GetQuery: the base of a query object, whose filters its subclasses add.
namespace Melrinix.X.Common.Infrastructure.EFCoreAdapter.Dtos.Queries;

public class GetQuery<T> where T : class
{
    public virtual IQueryable<T> GetFiltered(IQueryable<T> queryable, XDbContext dbContext) => queryable;
}
