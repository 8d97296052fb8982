/*
 * Reads and writes variants, their options and item combinations through the shared EF Core
 * context of its CRUD base. The add and update methods only stage entities in the change tracker,
 * so a later save on that same context is needed to persist them. The two read methods build one
 * flattened variant–option–combination row set in the database, then regroup it in memory into
 * VariantResponse objects, deduplicating options and combinations by Id.
 */
using Microsoft.EntityFrameworkCore;
using Morabaa.X.Common.Infrastructure.EFCoreAdapter;
using Morabaa.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Common;
using ProjectGimli.Traits.Variants.Data;
using ProjectGimli.Traits.Variants.Dtos.Responses;
using ProjectGimli.Traits.Variants.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ProjectGimli.XAdapter.Inventory.Items.Data
{
    public class VariantRepository : CRUDRepository<Variant>, IVariantRepository
    {
        public VariantRepository(XDbContext xDbContext) : base(xDbContext)
        {
        }

        /// <summary>
        /// Only marks the options as Added in the context; nothing reaches the database until the
        /// context is saved.
        /// </summary>
        public Task AddRangeAsync(IEnumerable<VariantOption> options, CancellationToken cancellationToken = default)
        {
            return XDbContext.Set<VariantOption>().AddRangeAsync(options, cancellationToken);
        }

        /// <summary>
        /// Same staging behaviour as the option overload, resolved by argument type.
        /// </summary>
        public Task AddRangeAsync(IEnumerable<Combination> combinations, CancellationToken cancellationToken = default)
        {
            return XDbContext.Set<Combination>().AddRangeAsync(combinations, cancellationToken);
        }

        public async Task<VariantResponse[]> GetAsync(ItemId itemId, CancellationToken cancellationToken = default)
        {
            // Inner-joins each variant to its options, then pairs every such row with every
            // combination of the variant's item, so rows multiply: a variant with 3 options on an
            // item with 4 combinations yields 12 rows. A variant with no options, or an item with
            // no combinations, contributes no rows at all.
            var items = await XDbContext.Set<Variant>().Join(XDbContext.Set<VariantOption>(), variant => variant.Id, option => option.VariantId, (variant, option) => new { variant, option })
                                                 .SelectMany(x => XDbContext.Set<Combination>().Where(c => c.ItemId == x.variant.ItemId), (prevResult, combination) => new { Variant = prevResult.variant, VariantOptions = prevResult.option, Combination = combination })
                                                 .Where(x => x.Variant.ItemId == itemId)
                                                 .ToArrayAsync(cancellationToken);

            // Grouping by variant Id undoes the row multiplication; DistinctBy on Id collapses the
            // 12 rows above back to 3 options and 4 combinations. Each variant receives all of its
            // item's combinations, not only those linked to its own options.
            return items.GroupBy(x => x.Variant.Id)
                                .Select(x => new VariantResponse
                                          {
                                              Id = x.Key,
                                              Name = x.First().Variant.Name,
                                              Type = x.First().Variant.Type,
                                              ItemId = x.First().Variant.ItemId,
                                              Options = x.Select(x => x.VariantOptions).DistinctBy(x => x.Id)
                                                                          .Select(x => new VariantOptionResponse { Id = x.Id, ItemId = x.ItemId, Label = x.Label, Value = x.Value, VariantId = x.VariantId })
                                                                          .ToArray(),
                                              Combinations = x.Select(x => x.Combination).DistinctBy(x => x.Id)
                                                                                .Select(x => new CombinationResponse { Id = x.Id, ItemId = x.ItemId, VariantOptionIds = x.VariantOptionIds })
                                                                                .ToArray()
                                          })
                                .ToArray();
        }

        public Task<Dictionary<ItemId, VariantResponse[]>> GetAsync(IEnumerable<ItemId> itemIds, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// UpdateRange marks every combination as Modified without touching the database, so a
        /// completed task is returned synchronously; the save happens elsewhere on the same
        /// context.
        /// </summary>
        public Task UpdateAysnc(IEnumerable<Combination> combinations, CancellationToken cancellationToken = default)
        {
            XDbContext.Set<Combination>().UpdateRange(combinations);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Explicit interface implementation, so callers must go through IVariantRepository to
        /// reach it.
        /// </summary>
        async Task<VariantResponse> IVariantRepository.FindAsync(VariantId id, CancellationToken cancellationToken)
        {
            // Same join and cross product as the per-item query, but filtered to a single variant
            // Id.
            var items = await XDbContext.Set<Variant>().Join(XDbContext.Set<VariantOption>(), variant => variant.Id, option => option.VariantId, (variant, option) => new { variant, option })
                                                 .SelectMany(x => XDbContext.Set<Combination>().Where(c => c.ItemId == x.variant.ItemId), (prevResult, combination) => new { Variant = prevResult.variant, VariantOptions = prevResult.option, Combination = combination })
                                                 .Where(x => x.Variant.Id == id)
                                                 .ToArrayAsync(cancellationToken);

            // No rows means the variant is absent, has no options, or its item has no
            // combinations; all three cases return null.
            if (items.Length == 0)
                return null;

            // Every row carries the same variant, so the first row supplies its scalar fields.
            var variant = items.First().Variant;

            return new VariantResponse
            {
                Id = variant.Id,
                Name = variant.Name,
                Type = variant.Type,
                ItemId = variant.ItemId,
                Options = items.Select(x => x.VariantOptions).DistinctBy(x => x.Id)
                                                            .Select(x => new VariantOptionResponse { Id = x.Id, ItemId = x.ItemId, Label = x.Label, Value = x.Value, VariantId = x.VariantId })
                                                            .ToArray(),
                Combinations = items.Select(x => x.Combination).DistinctBy(x => x.Id)
                                                              .Select(x => new CombinationResponse { Id = x.Id, ItemId = x.ItemId, VariantOptionIds = x.VariantOptionIds })
                                                              .ToArray()
            };
        }
    }
}
