/*
 * Query for stock movements. GetFiltered passes the queryable through untouched until a subclass
 * overrides it, and Limit travels with it.
 */
using ProjectGimli.Inventory.Bookkeeping.Dtos;
using ProjectGimli.Inventory.Bookkeeping.Entities;

namespace ProjectGimli.XAdapter.Inventory.Bookkeeping.Dtos;

public class GetStockMovementsQuery : IGetStockMovementsQuery
{
    public int Limit { get; set; }

    public virtual IQueryable<StockMovement> GetFiltered(IQueryable<StockMovement> queryable) => queryable;
}
