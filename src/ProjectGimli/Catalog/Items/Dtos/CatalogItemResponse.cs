/*
 * Response shape for a catalog item: ids, owning business, optional combination, text, images and
 * nested price responses. Unlike the entity, it has no DeletedAt field.
 */
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Pricing.Dtos;

namespace ProjectGimli.Catalog.Items.Dtos;

public class CatalogItemResponse
{
    public CatalogItemId Id { get; set; }

    public Guid BusinessId { get; set; }

    public ItemId ItemId { get; set; }

    public CombinationId? CombinationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string? Description { get; set; }

    public string[] Images { get; set; } = [];

    public PriceResponse[] Prices { get; set; } = [];
}
