/*
 * Stock level of one storable item in one warehouse. It stores a decimal Amount, with an id and an
 * optional navigation for each link.
 */
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.Inventory.Items.Entities;

public class Quantity
{
    public QuantityId Id { get; set; }

    public Guid BusinessId { get; set; }

    public StorableItemId StorableItemId { get; set; }

    public StorableItem? StorableItem { get; set; }

    public WarehouseId WarehouseId { get; set; }

    public Warehouse? Warehouse { get; set; }

    public decimal Amount { get; set; }
}
