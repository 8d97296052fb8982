/*
 * A filter and requested Limit for GetAsync; results come ordered by id within the limit.
 */
using ProjectGimli.Inventory.Bookkeeping.Entities;

namespace ProjectGimli.Inventory.Bookkeeping.Dtos;

public interface IGetStockMovementsQuery
{
    int Limit { get; }

    IQueryable<StockMovement> GetFiltered(IQueryable<StockMovement> queryable);
}
