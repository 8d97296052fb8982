/*
 * Repository contract for variants on top of ICRUDRepository. It adds bulk inserts of options and
 * combinations, reads that return VariantResponse projections, and UpdateAysnc for combinations.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Traits.Variants.Dtos.Responses;
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.Traits.Variants.Data;

public interface IVariantRepository : ICRUDRepository<Variant>
{
    /// <summary>
    /// The two AddRangeAsync overloads are told apart only by their element type.
    /// </summary>
    Task AddRangeAsync(IEnumerable<VariantOption> options, CancellationToken cancellationToken = default);

    Task AddRangeAsync(IEnumerable<Combination> combinations, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns null when no variant has the given id.
    /// </summary>
    Task<VariantResponse?> FindAsync(VariantId id, CancellationToken cancellationToken = default);

    Task<VariantResponse[]> GetAsync(ItemId itemId, CancellationToken cancellationToken = default);

    /// <summary>
    /// The batch read returns arrays keyed by ItemId, covering several items in one call.
    /// </summary>
    Task<Dictionary<ItemId, VariantResponse[]>> GetAsync(IEnumerable<ItemId> itemIds, CancellationToken cancellationToken = default);

    Task UpdateAysnc(IEnumerable<Combination> combinations, CancellationToken cancellationToken = default);
}
