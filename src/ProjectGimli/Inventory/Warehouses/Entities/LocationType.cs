/*
 * Kinds of location. With no explicit numbers the values are 0, 1 and 2, so default(LocationType)
 * is Physical.
 */
namespace ProjectGimli.Inventory.Warehouses.Entities;

public enum LocationType
{
    Physical,
    Virtual,
    Partner,
}
