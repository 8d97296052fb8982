/*
 * Response shape for a storable item. Each quantity is flattened into a nested record that carries
 * the warehouse's name next to its id and amount.
 */
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.Inventory.Items.Dtos;

public class StorableItemResponse
{
    public StorableItemId Id { get; set; }

    public ItemId ItemId { get; set; }

    public CombinationId? CombinationId { get; set; }

    public Guid BusinessId { get; set; }

    public string Name { get; set; } = string.Empty;

    public Quantity[] Quantities { get; set; } = [];

    /// <summary>
    /// Positional record with value equality, distinct from the Quantity entity type.
    /// </summary>
    public record Quantity(QuantityId Id, WarehouseId WarehouseId, string WarehouseName, decimal Amount);
}
