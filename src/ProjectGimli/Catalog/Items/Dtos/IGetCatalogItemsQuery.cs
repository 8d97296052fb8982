/*
 * A caller-supplied filter that ICatalogItemRepository.GetAsync applies to the catalog item query.
 */
using ProjectGimli.Catalog.Items.Entities;

namespace ProjectGimli.Catalog.Items.Dtos;

public interface IGetCatalogItemsQuery
{
    IQueryable<CatalogItem> GetFiltered(IQueryable<CatalogItem> queryable, XDbContext dbContext);
}
