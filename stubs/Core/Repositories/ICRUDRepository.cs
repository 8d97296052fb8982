// Stand-in for X.Common's repository interfaces: CRUD also deletes.
namespace Melrinix.X.Common.Core.Repositories;

public interface ICRUDRepository<T> : ICRURepository<T> where T : class
{
    Task DeleteAsync(T entity, CancellationToken cancellationToken = default);
}
