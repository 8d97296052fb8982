/*
 * Repository contract for storable items on top of ICRUDRepository. Its query read returns
 * StorableItemResponse projections rather than entities.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Inventory.Items.Dtos;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.Inventory.Items.Data;

public interface IStorableItemRepository : ICRUDRepository<StorableItem>
{
    Task<StorableItemResponse[]> GetAsync<TQuery>(TQuery query, CancellationToken cancellationToken = default)
        where TQuery : IGetStorableItemsQuery;
}
