/*
 * Stages and loads stock movements and their entries through the XDbContext. AddAsync and
 * DeleteAsync only stage changes, and nothing is written until SaveChangesAsync is called.
 * FindAsync loads the movement by key and then fills in its entries with a second query. The list
 * queries apply a caller-supplied filter, order by id and cap the result size.
 */
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Core.Repositories;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Inventory.Bookkeeping.Data;
using ProjectGimli.Inventory.Bookkeeping.Dtos;
using ProjectGimli.Inventory.Bookkeeping.Entities;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ProjectGimli.XAdapter.Inventory.Bookkeeping.Data;

public class StockMovementRepository(XDbContext xDbContext) : RRepository<StockMovement>(xDbContext), IStockMovementRepository
{
    public async Task AddAsync(StockMovement stockMovement, CancellationToken cancellationToken = default)
    {
        await XDbContext.AddAsync(stockMovement, cancellationToken);
        // The entries are added explicitly as well, so each one is tracked for insert together
        // with the movement.
        await XDbContext.AddRangeAsync(stockMovement.Entries, cancellationToken);
    }

    public Task DeleteAsync(StockMovement stockMovement, CancellationToken cancellationToken = default)
    {
        stockMovement.Delete();
        // Update marks the movement as modified so the change made by Delete is saved. No row is
        // removed here.
        XDbContext.Update(stockMovement);
        return Task.CompletedTask;
    }

    async Task<StockMovement?> IStockMovementRepository.FindAsync(StockMovementId id, CancellationToken cancellationToken)
    {
        // Returns the instance the context is already tracking if there is one, otherwise queries
        // by key. It yields null when no row matches.
        var stockMovement = await XDbContext.Set<StockMovement>().FindAsync([id], cancellationToken);
        if (stockMovement != null)
        {
            var entries = await XDbContext
                .Set<StockMovementEntry>()
                .Where(x => x.StockMovementId == stockMovement.Id)
                .ToArrayAsync(cancellationToken);
            // Entries are attached through the entity's Append method, not through a navigation
            // include.
            foreach (var entry in entries)
                stockMovement.Append(entry);
        }

        return stockMovement;
    }

    Task<StockMovement[]> IStockMovementRepository.GetAsync<TQuery>(TQuery query, CancellationToken cancellationToken)
    {
        IQueryable<StockMovement> queryable = GetQueryable();
        queryable = query.GetFiltered(queryable);
        // Limit is honoured only from 1 to 100. For example, 0, -5 or 150 fall back to 25, while
        // 100 is kept.
        int limit = query.Limit > 0 && query.Limit < 101 ? query.Limit : 25;
        return queryable
            .OrderBy(x => x.Id)
            .Take(limit)
            .ToArrayAsync(cancellationToken);
    }

    public Task<StockMovementEntry[]> GetEntriesAsync<TQuery>(TQuery query, CancellationToken cancellationToken = default) where TQuery : IGetStockMovementEntriesQuery
    {
        var queryable = XDbContext.Set<StockMovementEntry>().AsQueryable();
        queryable = query.GetFiltered(queryable);
        // Uses the same 1 to 100 limit rule and default of 25 as the movement query.
        int limit = query.Limit > 0 && query.Limit < 101 ? query.Limit : 25;
        return queryable
            .OrderBy(x => x.Id)
            .Take(limit)
            .ToArrayAsync(cancellationToken);
    }

    public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
    {
        // Commits every staged add and update in one call and returns the number of state entries
        // written.
        return XDbContext.SaveChangesAsync(cancellationToken);
    }
}
