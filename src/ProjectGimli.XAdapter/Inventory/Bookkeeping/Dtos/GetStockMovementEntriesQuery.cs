/*
 * Query for stock movement entries. GetFiltered returns the queryable unchanged unless a subclass
 * overrides it, and Limit is carried alongside it.
 */
using ProjectGimli.Inventory.Bookkeeping.Dtos;
using ProjectGimli.Inventory.Bookkeeping.Entities;

namespace ProjectGimli.XAdapter.Inventory.Bookkeeping.Dtos;

public class GetStockMovementEntriesQuery : IGetStockMovementEntriesQuery
{
    public int Limit { get; set; }

    public virtual IQueryable<StockMovementEntry> GetFiltered(IQueryable<StockMovementEntry> queryable) => queryable;
}
