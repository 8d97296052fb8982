/*
 * Maps stock movement entries to storage. Strongly typed ids are converted to stored values, the
 * lookup columns are indexed, and the three relations refuse to cascade deletes from the rows they
 * reference.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Inventory.Bookkeeping.Entities;
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Inventory.Bookkeeping.Data.Configs;

public class StockMovementEntryConfig : IEntityTypeConfiguration<StockMovementEntry>
{
    public void Configure(EntityTypeBuilder<StockMovementEntry> builder)
    {
        // The database generates the key on insert and its Value is what gets stored. The Ignore
        // save behaviour keeps EF from sending any id set in code.
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd()
            .HasConversion(x => x.Value, x => StockMovementEntryId.From(x))
            .Metadata.SetBeforeSaveBehavior(PropertySaveBehavior.Ignore);

        // Ulid ids are stored in string form and parsed back on read, so Ulid.Parse will reject a
        // stored string it cannot parse.
        builder.Property(x => x.StockMovementId)
            .HasConversion(x => x.ToString(), x => StockMovementId.From(Ulid.Parse(x)));

        builder.Property(x => x.WarehouseId)
            .HasConversion(x => x.ToString(), x => WarehouseId.From(Ulid.Parse(x)));

        builder.HasIndex(x => x.BusinessId);
        builder.HasIndex(x => x.StockMovementId);
        builder.HasIndex(x => x.WarehouseId);

        // Restrict makes deleting a movement, warehouse or item that entries still point at fail,
        // instead of removing those entries with it.
        builder.HasOne(x => x.StockMovement)
            .WithMany(x => x.Entries)
            .HasForeignKey(x => x.StockMovementId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.Warehouse)
            .WithMany()
            .HasForeignKey(x => x.WarehouseId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.StorableItem)
            .WithMany()
            .HasForeignKey(x => x.StorableItemId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
