/*
 * One line of a stock movement, tying a business and a parent movement to a warehouse and a
 * storable item. Each link is held both as an id and as an optional navigation.
 */
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.Inventory.Bookkeeping.Entities;

public class StockMovementEntry
{
    public StockMovementEntryId Id { get; set; }

    public Guid BusinessId { get; set; }

    public StockMovementId StockMovementId { get; set; }

    public StockMovement? StockMovement { get; set; }

    public WarehouseId WarehouseId { get; set; }

    public Warehouse? Warehouse { get; set; }

    public StorableItemId StorableItemId { get; set; }

    public StorableItem? StorableItem { get; set; }
}
