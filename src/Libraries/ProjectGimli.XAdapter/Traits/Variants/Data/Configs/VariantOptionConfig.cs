/*
 * Maps VariantOption: its Id, parent VariantId and ItemId are stored as 26-character Ulid strings,
 * indexed by item and by variant, and each option points to one Variant.
 */
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.XAdapter.Traits.Variants.Data.Configs;

public class VariantOptionConfig : IEntityTypeConfiguration<VariantOption>
{
    public void Configure(EntityTypeBuilder<VariantOption> builder)
    {
        builder.Property(x => x.Id)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => VariantOptionId.From(Ulid.Parse(x)));

        builder.Property(x => x.VariantId)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => VariantId.From(Ulid.Parse(x)));

        builder.Property(x => x.ItemId)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => ItemId.From(Ulid.Parse(x)));

        builder.HasIndex(x => x.ItemId);
        builder.HasIndex(x => x.VariantId);

        // Variant has no collection of its options; deleting a Variant makes the database delete
        // its options too.
        builder.HasOne(x => x.Variant)
              .WithMany()
              .HasForeignKey(x => x.VariantId)
              .OnDelete(DeleteBehavior.Cascade);
    }
}
