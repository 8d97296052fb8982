/*
 * Loads catalog items picked by a caller-supplied query, together with their prices, each price's
 * discounts and each discount's conditions, and returns them as nested response objects. The
 * database query flattens the item → price → discount → condition chain into one row per
 * combination. Those rows are loaded in a single round trip, then regrouped in memory into one
 * response per item.
 */
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Catalog.Items.Data;
using ProjectGimli.Catalog.Items.Dtos;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Pricing.Dtos;
namespace ProjectGimli.XAdapter.Catalog.Items.Data;
/// <summary>
/// Repository for catalog items, built on the generic CRUD base. It adds a read method that returns
/// fully nested pricing data.
/// </summary>
public class CatalogItemRepository(XDbContext xDbContext) : CRUDRepository<CatalogItem>(xDbContext),
                                                            ICatalogItemRepository
{
    /// <summary>
    /// Implemented explicitly, so callers reach it only through ICatalogItemRepository. The query
    /// object applies its own filter to the base queryable, and the result holds one
    /// CatalogItemResponse per distinct item id.
    /// </summary>
    async Task<CatalogItemResponse[]> ICatalogItemRepository.GetAsync<TQuery>(TQuery query,
                                                                               CancellationToken cancellationToken)
    {
        // Each SelectMany with DefaultIfEmpty acts as a left outer join, so an item, price or
        // discount with no children still yields a row with a null at that level. Example: an item
        // has two prices. The first has 3 discounts with 2 conditions each, giving 6 rows. The
        // second has no discounts, giving 1 row with null Discount and null DiscountCondition. The
        // item therefore yields 7 rows.
        var q = query.GetFiltered(base.GetQueryable(), XDbContext)
                                .Include(x => x.Prices)
                                .ThenInclude(p => p.Discounts)
                                .ThenInclude(d => d.Conditions)
                                .SelectMany(x => x.Prices.DefaultIfEmpty(), (ci, p) => new
                                {
                                    Item = ci,
                                    Price = p,
                                })
                                .SelectMany(x => x.Price.Discounts.DefaultIfEmpty(), (x, d) => new
                                {
                                    x.Item,
                                    x.Price,
                                    Discount = d,
                                })
                                .SelectMany(x => x.Discount.Conditions.DefaultIfEmpty(), (x, v) => new
                                {
                                    x.Item,
                                    x.Price,
                                    x.Discount,
                                    DiscountCondition = v
                                });
        // The database runs the whole flattened join here. All grouping and nesting below happen
        // on these in-memory rows, with no further queries.
        var rows = await q.ToArrayAsync(cancellationToken);
        // Rows are grouped by item id. The item's scalar fields come from the first row, since
        // every row in a group carries the same item. Null-price rows (join padding) are dropped,
        // and DistinctBy collapses the repeats: in the example above, the first price appears in 6
        // rows but becomes a single PriceResponse. Discounts are matched to their price by
        // PriceId, and conditions to their discount by DiscountId. There is no ordering step, so
        // the order of items and children follows the row order the database returned.
        return rows.GroupBy(x => x.Item.Id).Select(x => new CatalogItemResponse
        {
            BusinessId = x.First().Item.BusinessId,
            CombinationId = x.First().Item.CombinationId,
            Description = x.First().Item.Description,
            Id = x.Key,
            Images = x.First().Item.Images,
            ItemId = x.First().Item.ItemId,
            Name = x.First().Item.Name,
            Prices = x.Where(x => x.Price != null)
                           .Where(y => y.Price.CatalogItemId == x.First().Item.Id)
                           .DistinctBy(y => y.Price.Id)
                           .Select(y => new PriceResponse
                           {
                               BusinessId = y.Price.BusinessId,
                               CatalogItemId = y.Price.CatalogItemId,
                               Id = y.Price.Id,
                               IsDefault = y.Price.IsDefault,
                               Name = y.Price.Name,
                               Value = y.Price.Value,
                               Currency = y.Price.Currency,
                               Discounts = x.Where(x => x.Discount != null)
                                           .Where(x => x.Discount.PriceId == y.Price.Id)
                                           .DistinctBy(d => d.Discount.Id)
                                           .Select(d => new DiscountResponse
                                           {
                                               Id = d.Discount.Id,
                                               Name = d.Discount.Name,
                                               PriceId = d.Discount.PriceId,
                                               Value = d.Discount.Value,
                                               BusinessId = d.Discount.BusinessId,
                                               EndsAt = d.Discount.EndsAt,
                                               Percentage = d.Discount.Percentage,
                                               StartsAt = d.Discount.StartsAt,
                                               Conditions = x.Where(x => x.DiscountCondition != null)
                                                             .Where(v => v.DiscountCondition.DiscountId == d.Discount.Id)
                                                             .Select(z => new DiscountConditionResponse
                                                             {
                                                                 Id = z.DiscountCondition.Id,
                                                                 DiscountId = z.DiscountCondition.DiscountId,
                                                                 Name = z.DiscountCondition.Name,
                                                                 BusinessId = z.DiscountCondition.BusinessId,
                                                                 Type = z.DiscountCondition.Type,
                                                                 DecimalValue = z.DiscountCondition.DecimalValue,
                                                                 StrValue = z.DiscountCondition.StrValue,
                                                             })
                                                             .ToArray()
                                           })
                                           .ToArray()
                           })
                           .ToArray()
        }).ToArray();
    }
}
