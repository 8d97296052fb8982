// Stand-in for X.Common's repository interfaces: R reads.
namespace Melrinix.X.Common.Core.Repositories;

public interface IRRepository<T> where T : class
{
    IQueryable<T> GetQueryable();
}
