/*
 * Builds a warehouse tree model from an upsert request. Read passes every virtual, physical and
 * partner root through ProcessLocation, which recurses into children, and adds each result to a
 * WarehouseTreeBuilder. Every node takes the request's BusinessId. ReadAsync wraps Read's result
 * in a completed task.
 */
using System;
using System.Threading.Tasks;

using ProjectGimli.Abstractions.Warehouses.Builders;
using ProjectGimli.Abstractions.Warehouses.Models;
using ProjectGimli.Abstractions.Warehouses.Services;
using ProjectGimli.Impl.Warehouses.Builders;
using ProjectGimli.XAdapter.Warehouses.DTOs;

namespace ProjectGimli.XAdapter.Warehouses.Services;

public partial class RequestWarehouseTreeReader
	: IWarehouseTreeReader<UpsertWarehouseTreeRequest>
{
	public virtual IWarehouseTree Read(UpsertWarehouseTreeRequest request)
	{
		IWarehouseTreeBuilder treeBuilder = new WarehouseTreeBuilder();
		foreach (var virtualLocation in request.VirtualLocations)
		{
			treeBuilder.WithVirtualLocation(ProcessLocation(virtualLocation, request.BusinessId));
		}
		foreach (var physicalLocation in request.PhysicalLocations)
		{
			treeBuilder.WithPhysicalLocation(ProcessLocation(physicalLocation, request.BusinessId));
		}
		foreach (var partnerLocation in request.PartnerLocations)
		{
			treeBuilder.WithPartnerLocation(ProcessLocation(partnerLocation, request.BusinessId));
		}
		return treeBuilder.Build();
	}

	public virtual Task<IWarehouseTree> ReadAsync(UpsertWarehouseTreeRequest request)
		=> Task.FromResult(Read(request));

	protected virtual ILocation ProcessLocation(LocationRequest request, Guid businessId)
	{
		// A location without an Id gets a fresh Guid. The id is fixed before the warehouses are
		// processed, so each warehouse receives this location's id.
		var id = request.Id ?? Guid.NewGuid();
		var locationBuilder = new LocationBuilder()
			.WithId(id)
			.WithBusinessId(businessId)
			.WithName(request.Name);
		foreach (var warehouse in request.Warehouses)
		{
			locationBuilder.WithWarehouse(ProcessWarehouse(warehouse, businessId, id));
		}
		foreach (var child in request.Children)
		{
			// Children are built recursively with the same business id, so each subtree is
			// finished before this location is built.
			locationBuilder.WithChildLocation(ProcessLocation(child, businessId));
		}
		return locationBuilder.Build();
	}	
}
