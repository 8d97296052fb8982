/*
 * One selectable option of a variant, holding a label and a value string, both tied to an item.
 */
namespace ProjectGimli.Traits.Variants.Entities;

public class VariantOption
{
    public VariantOptionId Id { get; set; }

    public VariantId VariantId { get; set; }

    public Variant? Variant { get; set; }

    public ItemId ItemId { get; set; }

    public string Label { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;
}
