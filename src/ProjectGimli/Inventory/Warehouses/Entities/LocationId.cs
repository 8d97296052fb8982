/*
 * Typed Ulid key for locations. New builds a ULID whose time part comes from the given timestamp,
 * so two calls with the same timestamp still differ in their random part.
 */
namespace ProjectGimli.Inventory.Warehouses.Entities;

public readonly record struct LocationId(Ulid Value)
{
    public static LocationId From(Ulid value) => new(value);

    public static LocationId New(DateTimeOffset timestamp) => new(Ulid.NewUlid(timestamp));

    public override string ToString() => Value.ToString();
}
