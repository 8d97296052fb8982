/*
 * Maps a stored packable item to and from its model in the same way as the plain item row, but the
 * row itself holds no packages. Reading needs the item's package rows passed in. FromModel drops
 * the model's packages, which PackageEntity.FromModel stores separately under the item id.
 */
using Morabaa.X.Common.Core.Entities;
using ProjectGimli.Abstractions.Items.Models;
using ProjectGimli.Abstractions.Traits;
using ProjectGimli.Impl.Items.Builders;

namespace ProjectGimli.XAdapter.Items.Entities;

public class PackableItemEntity : DeletableGuidEntity
{
    public string Name { get; set; } = string.Empty;
    public Guid BusinessId { get; set; }
    public Dictionary<string, object> Traits { get; set; } = new();
    public long Serial { get; set; }
    public uint RowVersion { get; set; }

    public IPackableItem ToModel(IEnumerable<PackageEntity> packages)
    {
        var builder = new PackableItemBuilder().WithId(Id).WithBusinessId(BusinessId).WithName(Name);
        foreach (var traitPair in Traits)
            builder.WithTrait((ITrait)traitPair.Value);

        // Each package row is converted through PackageEntity.ToModel and added to the builder in
        // the order the caller supplies.
        foreach (var package in packages) builder.WithPackage(package.ToModel());

        return builder.Build();
    }

    public static PackableItemEntity FromModel(IPackableItem item)
    {
        return new PackableItemEntity
        {
            Id = item.Id,
            Name = item.Name,
            BusinessId = item.BusinessId,
            Traits = item.Traits.ToDictionary(x => x.Key, x => (object)x.Value)
        };
    }
}
