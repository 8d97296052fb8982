/*
 * Catalog item repository. Beyond the shared repository operations, GetAsync applies a caller's
 * filter and answers each item with its prices, discounts and conditions.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Catalog.Items.Dtos;
using ProjectGimli.Catalog.Items.Entities;

namespace ProjectGimli.Catalog.Items.Data;

public interface ICatalogItemRepository : ICRUDRepository<CatalogItem>
{
    Task<CatalogItemResponse[]> GetAsync<TQuery>(TQuery query, CancellationToken cancellationToken = default)
        where TQuery : IGetCatalogItemsQuery;
}
