// Stand-in for X.Common's RRepository: reads the entities of one set.
using Melrinix.X.Common.Core.Repositories;

namespace Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;

public class RRepository<T>(XDbContext xDbContext) : IRRepository<T> where T : class
{
    protected XDbContext XDbContext { get; } = xDbContext;

    public virtual IQueryable<T> GetQueryable() => XDbContext.Set<T>();
}
