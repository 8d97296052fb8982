/*
 * Typed Ulid key for units of measure. ToString prints only the Ulid text.
 */
namespace ProjectGimli.Traits.UnitOfMeasures.Entities;

public readonly record struct UnitOfMeasureId(Ulid Value)
{
    public static UnitOfMeasureId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
