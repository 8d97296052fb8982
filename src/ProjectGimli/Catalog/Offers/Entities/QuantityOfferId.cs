/*
 * Typed Ulid key for quantity offers. ToString yields just the Ulid text.
 */
namespace ProjectGimli.Catalog.Offers.Entities;

public readonly record struct QuantityOfferId(Ulid Value)
{
    public static QuantityOfferId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
