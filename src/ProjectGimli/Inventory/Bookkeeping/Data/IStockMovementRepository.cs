/*
 * Repository contract for stock movements, extending IRRepository<StockMovement> with add, delete,
 * lookup by id, two query-driven reads and SaveChangesAsync.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Inventory.Bookkeeping.Dtos;
using ProjectGimli.Inventory.Bookkeeping.Entities;

namespace ProjectGimli.Inventory.Bookkeeping.Data;

public interface IStockMovementRepository : IRRepository<StockMovement>
{
    Task AddAsync(StockMovement stockMovement, CancellationToken cancellationToken = default);

    Task DeleteAsync(StockMovement stockMovement, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns null when no movement has the given id.
    /// </summary>
    Task<StockMovement?> FindAsync(StockMovementId id, CancellationToken cancellationToken = default);

    /// <summary>
    /// TQuery is generic and constrained to IGetStockMovementsQuery, so callers can pass subclasses
    /// such as GetStockMovementsQuery with an overridden GetFiltered.
    /// </summary>
    Task<StockMovement[]> GetAsync<TQuery>(TQuery query, CancellationToken cancellationToken = default)
        where TQuery : IGetStockMovementsQuery;

    /// <summary>
    /// Reads entries rather than whole movements; its query type is constrained separately to
    /// IGetStockMovementEntriesQuery.
    /// </summary>
    Task<StockMovementEntry[]> GetEntriesAsync<TQuery>(TQuery query, CancellationToken cancellationToken = default)
        where TQuery : IGetStockMovementEntriesQuery;

    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
