/*
 * Warehouse entity owned by a business and placed at one Location.
 */
namespace ProjectGimli.Inventory.Warehouses.Entities;

public class Warehouse
{
    public WarehouseId Id { get; set; }

    public Guid BusinessId { get; set; }

    public string Name { get; set; } = string.Empty;

    public LocationId LocationId { get; set; }

    public Location? Location { get; set; }
}
