/*
 * Query contract whose filter also receives the XDbContext, so it can draw on other sets.
 */
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.Inventory.Items.Dtos;

public interface IGetStorableItemsQuery
{
    IQueryable<StorableItem> GetFiltered(IQueryable<StorableItem> queryable, XDbContext dbContext);
}
