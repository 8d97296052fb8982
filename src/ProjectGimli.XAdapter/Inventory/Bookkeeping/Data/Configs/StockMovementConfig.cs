/*
 * Maps stock movements for Entity Framework Core, storing the id as ULID text and indexing the
 * business, timestamp and deletion columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Inventory.Bookkeeping.Entities;

namespace ProjectGimli.XAdapter.Inventory.Bookkeeping.Data.Configs;

public class StockMovementConfig : IEntityTypeConfiguration<StockMovement>
{
    public void Configure(EntityTypeBuilder<StockMovement> builder)
    {
        builder.Property(x => x.Id)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => StockMovementId.From(Ulid.Parse(x)));

        builder.HasIndex(x => x.BusinessId);
        builder.HasIndex(x => x.Timestamp);
        builder.HasIndex(x => x.DeletedAt);

        // The column order lets this index serve filters on BusinessId alone or together with
        // DeletedAt, with Id following.
        builder.HasIndex(x => new { x.BusinessId, x.DeletedAt, x.Id });
    }
}
