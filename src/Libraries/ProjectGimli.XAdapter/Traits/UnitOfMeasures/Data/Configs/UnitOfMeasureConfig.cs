/*
 * Maps UnitOfMeasure ids to 26-character strings, the text form of a Ulid, and parses them back
 * into typed ids on read.
 */
using ProjectGimli.Traits.UnitOfMeasures.Entities;

namespace ProjectGimli.XAdapter.Traits.UnitOfMeasures.Data.Configs;

public class UnitOfMeasureConfig : IEntityTypeConfiguration<UnitOfMeasure>
{
    public void Configure(EntityTypeBuilder<UnitOfMeasure> builder)
    {
        builder.Property(x => x.Id)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => UnitOfMeasureId.From(Ulid.Parse(x)));

        builder.Property(x => x.ItemId)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => ItemId.From(Ulid.Parse(x)));

        builder.Property(x => x.CombinationId)
              .HasMaxLength(26)
              .HasConversion(x => x == default ? null : x.ToString(), x => x == null ? null : CombinationId.From(Ulid.Parse(x)));

        builder.HasIndex(x => x.BusinessId);
        // Index order is Name then Sku, so it serves Name or Name plus Sku, not Sku alone.
        builder.HasIndex(x => new { x.Name, x.Sku });
    }
}
