/*
 * A typed Ulid key for a Quantity; ToString prints the bare Ulid.
 */
namespace ProjectGimli.Inventory.Items.Entities;

public readonly record struct QuantityId(Ulid Value)
{
    public static QuantityId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
