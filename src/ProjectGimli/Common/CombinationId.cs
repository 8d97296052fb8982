/*
 * Typed Ulid key for combinations. ToString returns only the Ulid text.
 */
namespace ProjectGimli.Common;

public readonly record struct CombinationId(Ulid Value)
{
    public static CombinationId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
