/*
 * Maps Barcode for EF Core: a database-generated Id stored as its raw value, plus non-unique
 * indexes on BusinessId, Code and PrincipleId.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using ProjectGimli.Traits.Barcodes.Entities;

namespace ProjectGimli.XAdapter.Traits.Barcodes.Data.Configs;

public class BarcodeConfig : IEntityTypeConfiguration<Barcode>
{
    public void Configure(EntityTypeBuilder<Barcode> builder)
    {
        // Ignore keeps any Id set in code out of the insert.
        builder.Property(x => x.Id)
              .HasConversion(x => x.Value, x => BarcodeId.From(x))
              .ValueGeneratedOnAdd()
              .Metadata.SetBeforeSaveBehavior(PropertySaveBehavior.Ignore);

        builder.HasIndex(x => x.BusinessId);
        builder.HasIndex(x => x.Code);
        builder.HasIndex(x => x.PrincipleId);
    }
}
