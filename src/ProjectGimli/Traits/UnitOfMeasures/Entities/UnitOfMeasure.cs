/*
 * Unit of measure tied to a business and an item, optionally to one combination. It has a name and
 * an optional Sku.
 */
namespace ProjectGimli.Traits.UnitOfMeasures.Entities;

public class UnitOfMeasure
{
    public UnitOfMeasureId Id { get; set; }

    public Guid BusinessId { get; set; }

    public ItemId ItemId { get; set; }

    public CombinationId? CombinationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string? Sku { get; set; }
}
