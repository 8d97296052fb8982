/*
 * Response shape for a price of a catalog item. It carries name, default flag, decimal value,
 * currency string and nested discounts, and omits the entity's DeletedAt.
 */
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.Catalog.Pricing.Dtos;

public class PriceResponse
{
    public PriceId Id { get; set; }

    public Guid BusinessId { get; set; }

    public CatalogItemId CatalogItemId { get; set; }

    public string Name { get; set; } = string.Empty;

    public bool IsDefault { get; set; }

    public decimal Value { get; set; }

    public string Currency { get; set; } = string.Empty;

    public DiscountResponse[] Discounts { get; set; } = [];
}
