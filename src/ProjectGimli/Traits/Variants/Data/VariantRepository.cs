using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Common;
using ProjectGimli.Traits.Variants.Data;
using ProjectGimli.Traits.Variants.Dtos.Responses;
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.XAdapter.Traits.Variants.Data;

/// <summary>
/// Builds read-only VariantResponse projections over the context's Variant and VariantOption sets.
/// Its add and update methods only stage changes in the context, and nothing is written until the
/// context is saved.
/// </summary>
public class VariantRepository(XDbContext xDbContext) : CRUDRepository<Variant>(xDbContext), IVariantRepository
{
    /// <summary>
    /// Marks the options as Added in the change tracker. Saving them happens elsewhere.
    /// </summary>
    public Task AddRangeAsync(IEnumerable<VariantOption> options, CancellationToken cancellationToken = default)
    {
        return XDbContext.Set<VariantOption>().AddRangeAsync(options, cancellationToken);
    }

    public Task AddRangeAsync(IEnumerable<Combination> combinations, CancellationToken cancellationToken = default)
    {
        return XDbContext.Set<Combination>().AddRangeAsync(combinations, cancellationToken);
    }

    /// <summary>
    /// Filters to one variant, joins its options and projects them in a single query. The result is
    /// null when no variant has this id.
    /// </summary>
    public Task<VariantResponse?> FindAsync(VariantId id, CancellationToken cancellationToken = default)
    {
        // GroupJoin keeps a variant that has no options and gives it an empty Options array
        // instead of dropping it.
        return XDbContext.Set<Variant>().Where(v => v.Id == id)
            .GroupJoin(
                XDbContext.Set<VariantOption>(),
                v => v.Id,
                o => o.VariantId,
                (v, options) => new VariantResponse
                {
                    Id = v.Id,
                    ItemId = v.ItemId,
                    Name = v.Name,
                    Type = v.Type,
                    Options = options.Select(x => new VariantOptionResponse
                    {
                        Id = x.Id,
                        ItemId = x.ItemId,
                        Label = x.Label,
                        Value = x.Value,
                        VariantId = x.VariantId
                    }).ToArray()
                }).FirstOrDefaultAsync(cancellationToken);
    }

    /// <summary>
    /// Returns every variant of the item together with its options. The array is empty when the
    /// item has none.
    /// </summary>
    public Task<VariantResponse[]> GetAsync(ItemId itemId, CancellationToken cancellationToken = default)
    {
        return XDbContext.Set<Variant>()
            .Where(v => v.ItemId == itemId)
            .GroupJoin(XDbContext.Set<VariantOption>(),
                v => v.Id,
                o => o.VariantId,
                (v, options) => new VariantResponse
                {
                    Id = v.Id,
                    ItemId = v.ItemId,
                    Name = v.Name,
                    Type = v.Type,
                    Options = options.Select(x => new VariantOptionResponse
                    {
                        Id = x.Id,
                        ItemId = x.ItemId,
                        Label = x.Label,
                        Value = x.Value,
                        VariantId = x.VariantId
                    }).ToArray()
                }).ToArrayAsync(cancellationToken);
    }

    public Task<Dictionary<ItemId, VariantResponse[]>> GetAsync(IEnumerable<ItemId> itemIds,
        CancellationToken cancellationToken = default)
    {
        // itemIds is read when the query is translated, and Contains becomes a set-membership
        // filter, so a duplicate id does not duplicate rows.
        return XDbContext.Set<Variant>().Where(v => itemIds.Contains(v.ItemId))
            .GroupJoin(
                XDbContext.Set<VariantOption>(),
                v => v.Id,
                o => o.VariantId,
                (v, options) => new { v, options })
            .Select(h => new VariantResponse
                {
                    Id = h.v.Id,
                    ItemId = h.v.ItemId,
                    Name = h.v.Name,
                    Type = h.v.Type,
                    Options = h.options.Select(x => new VariantOptionResponse
                    {
                        Id = x.Id,
                        ItemId = x.ItemId,
                        Label = x.Label,
                        Value = x.Value,
                        VariantId = x.VariantId
                    }).ToArray()
                }).ToArrayAsync(cancellationToken).ContinueWith(x =>
            {
                // Grouping happens in memory after the query completes. For example, variants A
                // and B of item 1 and C of item 2 become {1: [A, B], 2: [C]}. An item with no
                // variants gets no key, and empty input gives an empty dictionary.
                return x.Result.GroupBy(v => v.ItemId).ToDictionary(y => y.Key, z => z.ToArray());
            });
    }

    /// <summary>
    /// UpdateRange marks each combination as Modified synchronously. The returned task is already
    /// complete and does no I/O.
    /// </summary>
    public Task UpdateAysnc(IEnumerable<Combination> combinations, CancellationToken cancellationToken = default)
    {
        XDbContext.Set<Combination>().UpdateRange(combinations);
        return Task.CompletedTask;
    }
}
