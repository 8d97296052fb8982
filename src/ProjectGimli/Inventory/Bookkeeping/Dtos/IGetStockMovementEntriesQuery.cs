/*
 * A filter and requested Limit for GetEntriesAsync; in tests, limits 0 and 101 both give 25
 * entries.
 */
using ProjectGimli.Inventory.Bookkeeping.Entities;

namespace ProjectGimli.Inventory.Bookkeeping.Dtos;

public interface IGetStockMovementEntriesQuery
{
    int Limit { get; }

    IQueryable<StockMovementEntry> GetFiltered(IQueryable<StockMovementEntry> queryable);
}
