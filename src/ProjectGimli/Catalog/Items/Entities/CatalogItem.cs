/*
 * Catalog item entity bound to a business and an item, and optionally to one combination. It has a
 * nullable DeletedAt field and owns a list of Price rows.
 */
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.Catalog.Items.Entities;

public class CatalogItem
{
    public CatalogItemId Id { get; set; }

    public Guid BusinessId { get; set; }

    public ItemId ItemId { get; set; }

    public CombinationId? CombinationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string? Description { get; set; }

    public string[] Images { get; set; } = [];

    public DateTimeOffset? DeletedAt { get; set; }

    public List<Price> Prices { get; set; } = [];
}
