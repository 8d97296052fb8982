/*
 * Typed Ulid key for variants. ToString prints only the Ulid text.
 */
namespace ProjectGimli.Traits.Variants.Entities;

public readonly record struct VariantId(Ulid Value)
{
    public static VariantId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
