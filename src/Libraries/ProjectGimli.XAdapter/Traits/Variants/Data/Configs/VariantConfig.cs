/*
 * Maps Variant Id and ItemId to 26-character Ulid strings and indexes ItemId and Name.
 */
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.XAdapter.Traits.Variants.Data.Configs;

public class VariantConfig : IEntityTypeConfiguration<Variant>
{
    public void Configure(EntityTypeBuilder<Variant> builder)
    {
        // Every read runs Ulid.Parse on the stored text, so the column must hold valid Ulid
        // strings.
        builder.Property(x => x.Id)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => VariantId.From(Ulid.Parse(x)));

        builder.Property(x => x.ItemId)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => ItemId.From(Ulid.Parse(x)));

        builder.HasIndex(x => x.ItemId);
        builder.HasIndex(x => x.Name);
    }
}
