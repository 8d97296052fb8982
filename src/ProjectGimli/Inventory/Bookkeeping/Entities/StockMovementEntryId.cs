/*
 * Typed key for stock movement entries, backed by a long. ToString prints the number alone.
 */
namespace ProjectGimli.Inventory.Bookkeeping.Entities;

public readonly record struct StockMovementEntryId(long Value)
{
    public static StockMovementEntryId From(long value) => new(value);

    public override string ToString() => Value.ToString();
}
