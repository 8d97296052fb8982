/*
 * Maps a stored item row to and from the item model. Traits are kept as boxed dictionary values
 * and rebuilt through ItemBuilder on read. FromModel leaves Serial and RowVersion at zero.
 */
using Morabaa.X.Common.Core.Entities;
using ProjectGimli.Abstractions.Items.Models;
using ProjectGimli.Abstractions.Traits;
using ProjectGimli.Impl.Items.Builders;

namespace ProjectGimli.XAdapter.Items.Entities;

public class ItemEntity : DeletableGuidEntity
{
    public string Name { get; set; } = string.Empty;
    public Guid BusinessId { get; set; }
    public Dictionary<string, object> Traits { get; set; } = new();
    public long Serial { get; set; }
    public uint RowVersion { get; set; }

    public IItem ToModel()
    {
        var builder = new ItemBuilder().WithId(Id).WithBusinessId(BusinessId).WithName(Name);
        // Keys are ignored here. Each value is cast to ITrait, and a value of any other type
        // throws InvalidCastException.
        foreach (var traitPair in Traits)
            builder.WithTrait((ITrait)traitPair.Value);

        return builder.Build();
    }

    public static ItemEntity FromModel(IItem item)
    {
        return new ItemEntity
        {
            Id = item.Id,
            Name = item.Name,
            BusinessId = item.BusinessId,
            Traits = item.Traits.ToDictionary(x => x.Key, x => (object)x.Value)
        };
    }
}
