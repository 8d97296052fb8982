/*
 * Maps Combination: Id and ItemId become 26-character Ulid strings with ItemId indexed, while
 * VariantOptionIds is kept in a single jsonb column as a camel-cased JSON array.
 */
using ProjectGimli.Traits.Variants.Entities;
using System.Text.Json;

namespace ProjectGimli.XAdapter.Traits.Variants.Data.Configs;

public class CombinationConfig : IEntityTypeConfiguration<Combination>
{
    /// <summary>
    /// Built once and shared by both conversion directions, so writes and reads use the same
    /// property naming.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    public void Configure(EntityTypeBuilder<Combination> builder)
    {
        builder.Property(x => x.Id)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => CombinationId.From(Ulid.Parse(x)));

        builder.Property(x => x.ItemId)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => ItemId.From(Ulid.Parse(x)));

        builder.HasIndex(x => x.ItemId);

        builder.Property(x => x.VariantOptionIds)
              .HasColumnType("jsonb")
              .HasConversion(
                  x => JsonSerializer.Serialize(x, _jsonOptions),
                  x => JsonSerializer.Deserialize<VariantOptionId[]>(x, _jsonOptions));
    }
}
