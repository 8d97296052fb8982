/*
 * Maps a stored countable item to and from the ICountableItem model. ToModel rebuilds the model
 * through CountableItemBuilder from the name, ids, quantity name, each trait value and each
 * warehouse quantity, and FromModel copies those fields into a new entity. Neither direction reads
 * or sets Serial or RowVersion.
 */
using System;
using System.Collections.Generic;
using ProjectGimli.Abstractions.Items.Models;
using ProjectGimli.Abstractions.Traits;
using ProjectGimli.Impl.Items.Builders;
using System.Linq;
using Melrinix.X.Common.Core.Entities;

namespace ProjectGimli.XAdapter.Items.Entities;

public class CountableItemEntity : DeletableGuidEntity
{
    public string Name { get; set; } = string.Empty;
    public Guid BusinessId { get; set; }

    public long Serial { get; set; }
    public uint RowVersion { get; set; }
    public string QuantityName { get; set; } = string.Empty;
    public Dictionary<string, object> Traits { get; set; } = new();

    public Dictionary<Guid, decimal> QuantityPerWarehouse { get; set; } = new();

    public ICountableItem ToModel()
    {
        var builder = new CountableItemBuilder()
            .WithId(Id)
			.WithName(Name)
            .WithBusinessId(BusinessId)
            .WithQuantityName(QuantityName);
        foreach (var trait in Traits)
        {
            // Each value must be an ITrait, or the cast throws InvalidCastException. The
            // dictionary keys are not passed to the builder.
            builder.WithTrait((ITrait)trait.Value);
        }
        foreach (var entry in QuantityPerWarehouse)
        {
			(Guid warehouse, decimal quantity) = entry;
			builder.WithQuantityInWarehouse(warehouse, quantity);
        }
        return builder
            .Build();
    }

	public static CountableItemEntity FromModel(ICountableItem item)
	{
        // ToDictionary builds new dictionaries, so later changes to the model's dictionaries do
        // not reach this entity. Trait values are stored boxed as object.
        return new()
		{
			Id = item.Id,
            Name = item.Name,
			BusinessId = item.BusinessId,
			Traits = item.Traits.ToDictionary(x => x.Key, x => (object)x.Value),
            QuantityName = item.QuantityName,
			QuantityPerWarehouse = item.QuantityPerWarehouse.ToDictionary(x => x.Key, x => x.Value)
		};
	}
}
