/*
 * Reads storable items for a query object through the shared CRUD repository. The query filters
 * the base queryable, and the result is flattened into one row per item-quantity pair. That flat
 * result is then regrouped in memory into one response per item, with warehouse names attached to
 * each quantity.
 */
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Inventory.Items.Data;
using ProjectGimli.Inventory.Items.Dtos;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.XAdapter.Inventory.Items.Data;

public class StorableItemRepository(XDbContext xDbContext)
    : CRUDRepository<StorableItem>(xDbContext),
        IStorableItemRepository
{
    async Task<StorableItemResponse[]> IStorableItemRepository.GetAsync<TQuery>(
        TQuery query,
        CancellationToken cancellationToken
    )
    {
        // DefaultIfEmpty makes this a left join. An item with no quantities still yields one row,
        // with Quantity and Warehouse null, and ends up with an empty Quantities array.
        var queryResult = await query.GetFiltered(base.GetQueryable(), XDbContext)
            .SelectMany(x => x.Quantities.DefaultIfEmpty(), (x, quantity) => new
            {
                x.ItemId,
                x.CombinationId,
                x.BusinessId,
                x.Name,
                x.Id,
                Quantity = quantity,
                quantity!.Warehouse,
            })
            .ToArrayAsync(cancellationToken);

        // Only rows that have a warehouse feed this lookup, and the first name seen for each
        // warehouse id is kept.
        var warehouseNameById = queryResult
            .Where(x => x.Warehouse != null)
            .GroupBy(y => y.Warehouse!.Id)
            .ToDictionary(y => y.Key, y => y.First().Warehouse!.Name);
        // Quantities are merged per warehouse and keep the first row's quantity id. For example,
        // rows with amounts 3 and 5 in one warehouse become a single entry of 8.
        return queryResult
            .GroupBy(x => x.Id)
            .Select(x => new StorableItemResponse
            {
                Id = x.Key,
                ItemId = x.First().ItemId,
                CombinationId = x.First().CombinationId,
                BusinessId = x.First().BusinessId,
                Name = x.First().Name,
                Quantities = x.Where(x => x.Quantity != null)
                    .GroupBy(y => y.Quantity!.WarehouseId)
                    .Select(y => new StorableItemResponse.Quantity(
                        y.First().Quantity!.Id,
                        y.Key,
                        warehouseNameById[y.Key],
                        y.Sum(z => z.Quantity!.Amount)
                    ))
                    .ToArray(),
            })
            .ToArray();
    }
}
