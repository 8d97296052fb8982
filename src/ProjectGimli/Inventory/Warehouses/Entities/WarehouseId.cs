/*
 * Typed Ulid key for warehouses. ToString prints only the Ulid text.
 */
namespace ProjectGimli.Inventory.Warehouses.Entities;

public readonly record struct WarehouseId(Ulid Value)
{
    public static WarehouseId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
