/*
 * Narrows a StorableItem query by whichever filter properties are set and leaves unset ones out of
 * the query. GetFiltered first applies the base query's filtering. It then adds equality and range
 * conditions on business, id, item and combination. Next it joins through Quantity rows to keep
 * only items that have quantities in a given warehouse, or in any warehouse at a given location.
 * Deletion filtering comes last, and because IsDeleted defaults to false, deleted items are
 * excluded unless the caller sets it to true or null.
 */
using Melrinix.X.Common.Core.Extensions;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Dtos.Queries;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using ProjectGimli.Common;
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Inventory.Items.Dtos;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Inventory.Items.Dtos;

public class GetStorableItemsQuery : GetQuery<StorableItem>, IGetStorableItemsQuery
{
    public Guid? BusinessId { get; set; }
    public WarehouseId? WarehouseId { get; set; }
    public LocationId? LocationId { get; set; }
    public StorableItemId? IdGte { get; set; }
    public StorableItemId? IdLte { get; set; }
    public StorableItemId? IdGt { get; set; }
    public StorableItemId? IdLt { get; set; }
    public bool? IsDeleted { get; set; } = false;
    public ItemId? ItemId { get; set; }
    public CombinationId? CombinationId { get; set; }

    public override IQueryable<StorableItem> GetFiltered(IQueryable<StorableItem> queryable, XDbContext dbContext)
    {
        var ans = base.GetFiltered(queryable, dbContext)
         .ConditionalWhere(BusinessId.HasValue, x => x.BusinessId == BusinessId)

        .ConditionalWhere(IdGte.HasValue, x => x.Id >= IdGte)
        .ConditionalWhere(IdLte.HasValue, x => x.Id <= IdLte)
        .ConditionalWhere(IdGt.HasValue, x => x.Id > IdGt)
        .ConditionalWhere(IdLt.HasValue, x => x.Id < IdLt)
        .ConditionalWhere(ItemId.HasValue, x => x.ItemId == ItemId)
        .ConditionalWhere(CombinationId.HasValue, x => x.CombinationId == CombinationId);
        if (WarehouseId.HasValue)
        {
            ans = ans.Join(dbContext.Set<Quantity>().Where(x => x.WarehouseId == WarehouseId),
                                x => x.Id,
                                x => x.StorableItemId,
                                (x, y) => x);
        }
        if (LocationId.HasValue)
        {
            // Quantity rows are first narrowed to warehouses at the location and then matched to
            // items by id. Distinct collapses an item that has rows in several such warehouses
            // into one result.
            ans = ans.Join(dbContext.Set<Quantity>().Join(dbContext.Set<Warehouse>().Where(x => x.LocationId == LocationId),
                                                x => x.WarehouseId,
                                                x => x.Id,
                                                (x, _) => x),
                            x => x.Id,
                            x => x.StorableItemId,
                            (x, y) => x).Distinct();
        }

        if (IsDeleted.HasValue)
        {
            ans = ans.ConditionalWhere(IsDeleted.Value, x => x.DeletedAt != null, x => x.DeletedAt == null);
        }
        return ans;
    }
}
