/*
 * Maps the Quantity entity for Entity Framework Core: its three Ulid-based ids are stored as
 * 26-character strings and rebuilt on read, each quantity links to one storable item and one
 * warehouse with deletes restricted, and the lookup columns are indexed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Inventory.Items.Data.Configs;

public class QuantitiyConfig : IEntityTypeConfiguration<Quantity>
{
    public void Configure(EntityTypeBuilder<Quantity> builder)
    {
        // A Ulid's text form is 26 characters, so the column length fits exactly.
        builder
            .Property(x => x.Id)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => QuantityId.From(Ulid.Parse(x)));

        builder
            .Property(x => x.StorableItemId)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => StorableItemId.From(Ulid.Parse(x)));

        builder
            .Property(x => x.WarehouseId)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => WarehouseId.From(Ulid.Parse(x)));

        // Restrict blocks deleting a storable item while quantities still reference it.
        builder
            .HasOne(x => x.StorableItem)
            .WithMany(x => x.Quantities)
            .HasForeignKey(x => x.StorableItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder
            .HasOne(x => x.Warehouse)
            .WithMany()
            .HasForeignKey(x => x.WarehouseId)
            .OnDelete(DeleteBehavior.Restrict);

        // Index the foreign keys and BusinessId for filtering.
        builder.HasIndex(x => x.StorableItemId);
        builder.HasIndex(x => x.WarehouseId);
        builder.HasIndex(x => x.BusinessId);
    }
}
