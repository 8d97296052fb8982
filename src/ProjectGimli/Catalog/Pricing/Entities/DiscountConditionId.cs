/*
 * Typed key for discount conditions, backed by a long rather than a Ulid.
 */
namespace ProjectGimli.Catalog.Pricing.Entities;

public readonly record struct DiscountConditionId(long Value)
{
    public static DiscountConditionId From(long value) => new(value);

    public override string ToString() => Value.ToString();
}
