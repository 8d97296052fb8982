/*
 * Typed Ulid key for prices. ToString returns only the Ulid text.
 */
namespace ProjectGimli.Catalog.Pricing.Entities;

public readonly record struct PriceId(Ulid Value)
{
    public static PriceId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
