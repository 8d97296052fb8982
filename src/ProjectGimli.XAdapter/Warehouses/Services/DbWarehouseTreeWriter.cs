/*
 * Persists a warehouse tree by flattening it into location and warehouse entities and upserting
 * them through two repositories. Write and WriteAsync flatten the tree and look up which of the
 * flattened ids already exist in storage. They then queue new rows for adding and known rows for
 * updating, locations before warehouses. Nothing is saved until CommitChanges or
 * CommitChangesAsync calls SaveChanges on the location repository. Subclasses can override the
 * protected virtual steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ProjectGimli.Abstractions.Warehouses.Models;
using ProjectGimli.Abstractions.Warehouses.Services;
using ProjectGimli.XAdapter.Warehouses.Entities;
using ProjectGimli.XAdapter.Warehouses.Repositories;

namespace ProjectGimli.XAdapter.Warehouses.Services;

public class DbWarehouseTreeWriter
	: IWarehouseTreeWriter
{
	private readonly IWarehouseRepository _warehouseRepository;
	private readonly ILocationRepository _locationRepository;

	public DbWarehouseTreeWriter(ILocationRepository locationRepository, IWarehouseRepository warehouseRepository)
	{
		_locationRepository = locationRepository;
		_warehouseRepository = warehouseRepository;
	}

	public void Write(IWarehouseTree tree)
	{
		(var warehouses, var locations) = Flaten(tree);
		var warehouseIds = warehouses.Select(x => x.Id).ToArray();
		var locationIds = locations.Select(x => x.Id).ToArray();
		// Only ids already in storage come back, so this set decides whether each entity is added
		// or updated. ToHashSet gives a hash lookup per entity.
		var existingWarehouseIds = _warehouseRepository.GetFieldsFiltered(x => x.Id, x => warehouseIds.Contains(x.Id)).ToHashSet();
		var existingLocationIds = _locationRepository.GetFieldsFiltered(x => x.Id, x => locationIds.Contains(x.Id)).ToHashSet();
		// Locations are queued before the warehouses whose LocationId points at them.
		UpsertLocations(locations, existingLocationIds);
		UpsertWarehouses(warehouses, existingWarehouseIds);
	}

	public async Task WriteAsync(IWarehouseTree tree)
	{
		(var warehouses, var locations) = Flaten(tree);
		var warehouseIds = warehouses.Select(x => x.Id).ToArray();
		var locationIds = locations.Select(x => x.Id).ToArray();
		var existingWarehouseIds = (await _warehouseRepository.GetFieldsFilteredAsync(x => x.Id, x => warehouseIds.Contains(x.Id))).ToHashSet();
		var existingLocationIds = (await _locationRepository.GetFieldsFilteredAsync(x => x.Id, x => locationIds.Contains(x.Id))).ToHashSet();
		UpsertLocations(locations, existingLocationIds);
		UpsertWarehouses(warehouses, existingWarehouseIds);
	}

	public void CommitChanges()
		=> _locationRepository.SaveChanges();

	public async Task CommitChangesAsync()
		=> await _locationRepository.SaveChangesAsync();

	protected virtual (List<WarehouseEntity> Warehouses, List<LocationEntity> Locations) Flaten(IWarehouseTree tree)
	{
		var warehouses = new List<WarehouseEntity>();
		var locations = new List<LocationEntity>();
		// Partner, virtual and physical roots are flattened in that order into the same two lists.
		Flaten(warehouses, locations, tree.PartnerLocations, LocationType.Partner);
		Flaten(warehouses, locations, tree.VirtualLocations, LocationType.Virtual);
		Flaten(warehouses, locations, tree.PhysicalLocations, LocationType.Physical);
		return (warehouses, locations);
	}

	/// <summary>
	/// Walks one location depth first. Each of its warehouses gets LocationId set to this
	/// location's id, and each child becomes a LocationEntity with ParentId set to this location's
	/// id, followed by the child's own subtree. The location itself is not added here. For a root R
	/// with warehouse W and a child C holding warehouse V, the result is warehouses [W, V] and
	/// locations [C].
	/// </summary>
	protected virtual (List<WarehouseEntity> Warehouses, List<LocationEntity> Locations) Flaten(ILocation location, LocationType locationType)
	{
		var warehouses = new List<WarehouseEntity>();
		var locations = new List<LocationEntity>();
		foreach (var warehouse in location.Warehouses)
		{
			warehouses.Add(new WarehouseEntity
			{
				Id = warehouse.Id,
				Name = warehouse.Name,
				BusinessId = warehouse.BusinessId,
				LocationId = location.Id,
				CreatedAt = DateTimeOffset.UtcNow
			});
		}
		foreach (var child in location.Children)
		{
			locations.Add(new LocationEntity
			{
				Id = child.Id,
				Name = child.Name,
				BusinessId = child.BusinessId,
				ParentId = location.Id,
				CreatedAt = DateTimeOffset.UtcNow,
				Type = locationType
			});
			(var subWarehouses, var subLocations) = Flaten(child, locationType);
			warehouses.AddRange(subWarehouses);
			locations.AddRange(subLocations);
		}
		return (warehouses, locations);
	}

	protected virtual (List<WarehouseEntity> Warehouses, List<LocationEntity> Locations) Flaten(IEnumerable<ILocation> locations, LocationType locationType)
	{
		var warehouses = new List<WarehouseEntity>();
		var resultLocations = new List<LocationEntity>();
		foreach (var sourceLocation in locations)
		{
			(var subWarehouses, var subLocations) = Flaten(sourceLocation, locationType);
			warehouses.AddRange(subWarehouses);
			resultLocations.AddRange(subLocations);
		}
		return (warehouses, resultLocations);
	}

	protected virtual void Flaten(List<WarehouseEntity> warehouses, List<LocationEntity> locations, IEnumerable<ILocation> sourceLocations, LocationType locationType)
	{
		// Each root gets ParentId null and the Type of its list. It is added before its
		// descendants, so in the list a parent always comes before its children.
		foreach (var sourceLocation in sourceLocations)
		{
			locations.Add(new LocationEntity
			{
				Id = sourceLocation.Id,
				Name = sourceLocation.Name,
				BusinessId = sourceLocation.BusinessId,
				ParentId = null,
				CreatedAt = DateTimeOffset.UtcNow,
				Type = locationType
			});
			(var subWarehouses, var subLocations) = Flaten(sourceLocation, locationType);
			warehouses.AddRange(subWarehouses);
			locations.AddRange(subLocations);
		}
	}

	protected virtual void UpsertWarehouses(List<WarehouseEntity> warehouses, HashSet<Guid> existingIds)
	{
		Update(warehouses, existingIds, _warehouseRepository.AddRange, _warehouseRepository.UpdateRange);
	}

	protected virtual void UpsertLocations(List<LocationEntity> locations, HashSet<Guid> existingIds)
	{
		Update(locations, existingIds, _locationRepository.AddRange, _locationRepository.UpdateRange);
	}

	/// <summary>
	/// Splits items by whether their Id is in existingIds and hands each group to the matching
	/// repository call. For ids A, B and C with existingIds holding only B, add receives [A, C] and
	/// update receives [B]. An id repeated within items lands in the same group both times.
	/// </summary>
	protected virtual void Update<T>(List<T> items, HashSet<Guid> existingIds, Action<IEnumerable<T>> add, Action<IEnumerable<T>> update)
		where T : class, Melrinix.X.Common.Core.Entities.IEntity<Guid>
	{
		var itemsToAdd = new List<T>();
		var itemsToUpdate = new List<T>();

		foreach (var item in items)
		{
			if (existingIds.Contains(item.Id))
			{
				itemsToUpdate.Add(item);
			}
			else
			{
				itemsToAdd.Add(item);
			}
		}

		// Empty groups are skipped, so neither repository call is made with an empty list.
		if (itemsToAdd.Count > 0)
		{
			add(itemsToAdd);
		}

		if (itemsToUpdate.Count > 0)
		{
			update(itemsToUpdate);
		}
	}
}
