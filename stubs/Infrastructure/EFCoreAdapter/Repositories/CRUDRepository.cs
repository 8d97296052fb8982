// Stand-in for X.Common's CRUDRepository: also deletes, removing the row when the changes are saved.
using Melrinix.X.Common.Core.Repositories;

namespace Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;

public class CRUDRepository<T>(XDbContext xDbContext) : CRURepository<T>(xDbContext), ICRUDRepository<T> where T : class
{
    public virtual Task DeleteAsync(T entity, CancellationToken cancellationToken = default)
    {
        XDbContext.Set<T>().Remove(entity);
        return Task.CompletedTask;
    }
}
