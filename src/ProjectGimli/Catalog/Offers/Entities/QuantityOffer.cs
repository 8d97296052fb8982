/*
 * Offer entity linking a business to one catalog item by id. It has an optional navigation to that
 * item and a nullable DeletedAt field.
 */
using ProjectGimli.Catalog.Items.Entities;

namespace ProjectGimli.Catalog.Offers.Entities;

public class QuantityOffer
{
    public QuantityOfferId Id { get; set; }

    public Guid BusinessId { get; set; }

    public CatalogItemId CatalogItemId { get; set; }

    public CatalogItem? CatalogItem { get; set; }

    public DateTimeOffset? DeletedAt { get; set; }
}
