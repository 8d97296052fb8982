/*
 * Maps CatalogItem to the database for Entity Framework Core. The identifier properties are stored
 * as 26-character strings and rebuilt with Ulid.Parse. Images is serialized to JSON text in a
 * jsonb column. Configure also declares several single-column indexes and one composite index.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Catalog.Items.Entities;
using System.Text.Json;
using ProjectGimli.Common;

namespace ProjectGimli.XAdapter.Catalog.Items.Data.Configs;

public class CatalogItemConfig : IEntityTypeConfiguration<CatalogItem>
{
    /// <summary>
    /// Shared by both directions of the Images conversion, so writing and reading use the same
    /// settings.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    /// <summary>
    /// These are expression trees so EF Core can use them as a converter. A null CombinationId
    /// becomes a null column, and a null column reads back as null without reaching Ulid.Parse.
    /// </summary>
    private static readonly Expression<Func<CombinationId?, string?>> CombinationIdToString = x => x == null ? null : x.ToString();
    private static readonly Expression<Func<string?, CombinationId?>> StringToCombinationId = x => x == null ? null : CombinationId.From(Ulid.Parse(x));
 
    public void Configure(EntityTypeBuilder<CatalogItem> builder)
    {
        // A ULID's text form is 26 characters, which is why each id column is capped at that
        // length.
        builder.Property(x => x.Id)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => CatalogItemId.From(Ulid.Parse(x)));

        builder.Property(x => x.ItemId)
            .HasMaxLength(26)
            .HasConversion(x => x.ToString(), x => ItemId.From(Ulid.Parse(x)));

        builder.Property(x => x.CombinationId)
            .HasMaxLength(26)
            .HasConversion(CombinationIdToString, StringToCombinationId);

        // Store images as a JSON column
        builder.Property(x => x.Images)
            .HasConversion(
                v => JsonSerializer.Serialize(v, _jsonOptions),
                v => JsonSerializer.Deserialize<string[]>(v, _jsonOptions)!)
            .HasColumnType("jsonb");

        // Configure indexes for efficient querying
        builder.HasIndex(x => x.BusinessId);
        builder.HasIndex(x => x.ItemId);
        builder.HasIndex(x => x.CombinationId);
        // Each of these is a separate single-column index, in addition to the composite index
        // below that leads with BusinessId.
        builder.HasIndex(x => x.DeletedAt);

        // Composite index for common query patterns
        builder.HasIndex(x => new { x.BusinessId, x.Name, x.Description, x.DeletedAt });
    }
}
