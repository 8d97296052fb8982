/*
 * Repository contract for units of measure. It adds delete by id and three reads: by one item, by
 * business, and by many items at once.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Traits.UnitOfMeasures.Entities;

namespace ProjectGimli.Traits.UnitOfMeasures.Data;

public interface IUnitOfMeasureRepository : ICRUDRepository<UnitOfMeasure>
{
    Task DeleteAsync(UnitOfMeasureId id, CancellationToken cancellationToken = default);

    Task<UnitOfMeasure[]> GetAsync(ItemId itemId, CancellationToken cancellationToken = default);

    Task<UnitOfMeasure[]> GetAsync(Guid businessId, CancellationToken cancellationToken = default);

    /// <summary>
    /// The batch read returns arrays keyed by ItemId, so one call can serve several items.
    /// </summary>
    Task<Dictionary<ItemId, UnitOfMeasure[]>> GetAsync(IEnumerable<ItemId> itemIds, CancellationToken cancellationToken = default);
}
