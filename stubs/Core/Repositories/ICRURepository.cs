// Stand-in for X.Common's repository interfaces: CRU also creates and updates.
namespace Melrinix.X.Common.Core.Repositories;

public interface ICRURepository<T> : IRRepository<T> where T : class
{
    Task AddAsync(T entity, CancellationToken cancellationToken = default);

    Task UpdateAsync(T entity, CancellationToken cancellationToken = default);

    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
