/*
 * Configures how EF Core stores StorableItem. Its Id, ItemId and CombinationId are each saved as a
 * string of at most 26 characters: the id is written with ToString and read back by parsing a Ulid
 * into the typed id. It also adds indexes on BusinessId, ItemId, CombinationId and DeletedAt.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Common;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.XAdapter.Inventory.Items.Data.Configs;

public class StorableItemConfig : IEntityTypeConfiguration<StorableItem>
{
    public void Configure(EntityTypeBuilder<StorableItem> builder)
    {
        builder
            .Property(x => x.Id)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => StorableItemId.From(Ulid.Parse(x)));

        builder
            .Property(x => x.ItemId)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => ItemId.From(Ulid.Parse(x)));

        // A null CombinationId passes through unchanged both ways, so it stays a null column and
        // is never handed to Ulid.Parse.
        builder
            .Property(x => x.CombinationId)
            .HasMaxLength(26)
            .HasConversion(
                x => x == null ? null : x.ToString(),
                x => x == null ? null : CombinationId.From(Ulid.Parse(x))
            );

        builder.HasIndex(x => x.BusinessId);
        builder.HasIndex(x => x.ItemId);
        builder.HasIndex(x => x.CombinationId);
        builder.HasIndex(x => x.DeletedAt);
    }
}
