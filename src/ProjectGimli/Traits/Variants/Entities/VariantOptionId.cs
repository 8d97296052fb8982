/*
 * Typed Ulid key for variant options. ToString yields only the Ulid text.
 */
namespace ProjectGimli.Traits.Variants.Entities;

public readonly record struct VariantOptionId(Ulid Value)
{
    public static VariantOptionId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
