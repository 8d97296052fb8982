/*
 * Storable item entity for an item and an optional combination. It owns a list of Quantity rows
 * and has a nullable DeletedAt.
 */
namespace ProjectGimli.Inventory.Items.Entities;

public class StorableItem
{
    public StorableItemId Id { get; set; }

    public Guid BusinessId { get; set; }

    public ItemId ItemId { get; set; }

    public CombinationId? CombinationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public DateTimeOffset? DeletedAt { get; set; }

    public List<Quantity> Quantities { get; set; } = [];
}
