/*
 * Price entity for one catalog item. It holds a decimal Value with a Currency string and an
 * IsDefault flag, owns a list of discounts and has a nullable DeletedAt.
 */
using ProjectGimli.Catalog.Items.Entities;

namespace ProjectGimli.Catalog.Pricing.Entities;

public class Price
{
    public PriceId Id { get; set; }

    public Guid BusinessId { get; set; }

    public CatalogItemId CatalogItemId { get; set; }

    public CatalogItem? CatalogItem { get; set; }

    public string Name { get; set; } = string.Empty;

    public bool IsDefault { get; set; }

    public decimal Value { get; set; }

    public string Currency { get; set; } = string.Empty;

    public DateTimeOffset? DeletedAt { get; set; }

    public List<Discount> Discounts { get; set; } = [];
}
