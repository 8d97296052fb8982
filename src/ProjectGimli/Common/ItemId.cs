/*
 * Typed Ulid key for items. ToString returns only the Ulid text.
 */
namespace ProjectGimli.Common;

public readonly record struct ItemId(Ulid Value)
{
    public static ItemId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
