/*
 * Maps a stored warehouse to and from the IWarehouse model, copying the id, name, owning location
 * id and business id in both directions. ToModel goes through WarehouseBuilder, and FromModel
 * fills a new entity directly.
 */
using System;
using ProjectGimli.Abstractions.Warehouses.Models;
using ProjectGimli.Impl.Warehouses.Builders;
using Melrinix.X.Common.Core.Entities;

namespace ProjectGimli.XAdapter.Warehouses.Entities;

public class WarehouseEntity : DeletableGuidEntity
{
    public string Name { get; set; } = string.Empty;
    public Guid LocationId { get; set; }
    public Guid BusinessId { get; set; }
    public IWarehouse ToModel()
	{
		return new WarehouseBuilder()
			.WithBusinessId(BusinessId)
			.WithId(Id)
			.WithLocationId(LocationId)
			.WithName(Name)
			.Build();
	}

	public static WarehouseEntity FromModel(IWarehouse warehouse)
	{
        return new()
		{
			Id = warehouse.Id,
			Name = warehouse.Name,
			LocationId = warehouse.LocationId,
			BusinessId = warehouse.BusinessId
		};
	}
}
