/*
 * Typed Ulid key for stock movements. ToString prints only the Ulid text.
 */
namespace ProjectGimli.Inventory.Bookkeeping.Entities;

public readonly record struct StockMovementId(Ulid Value)
{
    public static StockMovementId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
