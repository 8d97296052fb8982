/*
 * Reads and deletes unit-of-measure rows through the EF Core context inherited from the generic
 * CRUD repository. Queries filter by a single item, by business, or by a set of items, always
 * reading fully into arrays before returning.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Common;
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Traits.UnitOfMeasures.Data;
using ProjectGimli.Traits.UnitOfMeasures.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProjectGimli.Inventory.Items.Data;

public class UnitOfMeasureRepository : CRUDRepository<UnitOfMeasure>, IUnitOfMeasureRepository
{
	public UnitOfMeasureRepository(XDbContext xDbContext) : base(xDbContext)	{
	}

	public async Task DeleteAsync(UnitOfMeasureId id,CancellationToken cancellationToken = default)
	{
		// FindAsync takes key values as an object array and returns null when no row matches.
		var entity = await XDbContext.Set<UnitOfMeasure>().FindAsync(new object[] { id }, cancellationToken);
		// An unknown id is silently ignored; otherwise removal is delegated to the entity
		// overload.
		if(entity is not null)
			await DeleteAsync(entity, cancellationToken);
	}

	public Task<UnitOfMeasure[]> GetAsync(ItemId itemId, CancellationToken cancellationToken = default)
		=> XDbContext.Set<UnitOfMeasure>().Where(x => x.ItemId == itemId).ToArrayAsync(cancellationToken);

	public Task<UnitOfMeasure[]> GetAsync(Guid businessId, CancellationToken cancellationToken = default)
		=> XDbContext.Set<UnitOfMeasure>().Where(x => x.BusinessId == businessId).ToArrayAsync(cancellationToken);

	public async Task<Dictionary<ItemId, UnitOfMeasure[]>> GetAsync(IEnumerable<ItemId> itemIds, CancellationToken cancellationToken = default)
	{
		// Contains over itemIds is translated into a single SQL IN filter.
		var entities = await XDbContext.Set<UnitOfMeasure>()
			.Where(x => itemIds.Contains(x.ItemId))
			.ToArrayAsync(cancellationToken);
		// Grouping happens in memory, so items without units get no key: ids A and B where only A
		// has two units yield just {A: [u1, u2]}.
		return entities
			.GroupBy(x => x.ItemId)
			.ToDictionary(x => x.Key, x => x.ToArray());
	}
}
