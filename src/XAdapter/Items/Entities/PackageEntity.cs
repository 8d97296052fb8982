/*
 * Maps a stored package row to and from the package model. The row keeps its item id, an optional
 * parent link and per-warehouse quantities keyed by warehouse id. ToModel replays these into
 * PackageBuilder, and FromModel takes the owning item id as a separate argument.
 */
using Morabaa.X.Common.Core.Entities;
using ProjectGimli.Abstractions.Accessories.Models;
using ProjectGimli.Impl.Accessories.Builders;

namespace ProjectGimli.XAdapter.Items.Entities;

public class PackageEntity : DeletableGuidEntity
{
    public string Name { get; set; } = string.Empty;
    public Guid ItemId { get; set; }
    public Guid? ParentId { get; set; }
    public decimal? QuantityInParent { get; set; }
    public Dictionary<Guid, decimal> QuantityPerWarehouse { get; set; } = new();
    public uint RowVersion { get; set; }

    public IPackage ToModel()
    {
        var builder = new PackageBuilder().WithId(Id).WithName(Name);
        // The parent is passed to the builder only when both ParentId and QuantityInParent have
        // values, so it is skipped for a row with just one of them.
        if (ParentId != null && QuantityInParent != null) builder.WithParent((Guid)ParentId, (decimal)QuantityInParent);

        foreach (var pair in QuantityPerWarehouse) builder.WithQuantityInWarehouse(pair.Key, pair.Value);

        return builder.Build();
    }

    public static PackageEntity FromModel(IPackage package, Guid itemId)
    {
        // ToDictionary gives the row its own warehouse quantity dictionary rather than the model's
        // collection.
        return new PackageEntity
        {
            Id = package.Id,
            Name = package.Name,
            ItemId = itemId,
            ParentId = package.ParentId,
            QuantityInParent = package.QuantityInParent,
            QuantityPerWarehouse = package.QuantityPerWarehouse.ToDictionary(x => x.Key, x => x.Value)
        };
    }
}
