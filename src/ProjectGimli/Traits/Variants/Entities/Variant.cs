/*
 * The entity for one variant of an item; Name and Type start as empty strings, not null.
 */
namespace ProjectGimli.Traits.Variants.Entities;

public class Variant
{
    public VariantId Id { get; set; }

    public ItemId ItemId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;
}
