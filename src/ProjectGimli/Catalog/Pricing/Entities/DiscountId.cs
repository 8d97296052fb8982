/*
 * Typed Ulid key for discounts. ToString gives the bare Ulid text.
 */
namespace ProjectGimli.Catalog.Pricing.Entities;

public readonly record struct DiscountId(Ulid Value)
{
    public static DiscountId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
