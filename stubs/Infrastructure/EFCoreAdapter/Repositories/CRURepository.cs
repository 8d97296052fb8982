// Stand-in for X.Common's CRURepository: reads, creates and updates the entities of one set.
using Melrinix.X.Common.Core.Repositories;

namespace Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;

public class CRURepository<T>(XDbContext xDbContext) : RRepository<T>(xDbContext), ICRURepository<T> where T : class
{
    public virtual async Task AddAsync(T entity, CancellationToken cancellationToken = default)
        => await XDbContext.Set<T>().AddAsync(entity, cancellationToken);

    public virtual Task UpdateAsync(T entity, CancellationToken cancellationToken = default)
    {
        XDbContext.Set<T>().Update(entity);
        return Task.CompletedTask;
    }

    public virtual Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
        => XDbContext.SaveChangesAsync(cancellationToken);
}
