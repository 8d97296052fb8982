/*
 * Combination of an item, held as an array of VariantOption ids.
 */
namespace ProjectGimli.Traits.Variants.Entities;

public class Combination
{
    public CombinationId Id { get; set; }

    public ItemId ItemId { get; set; }

    public VariantOptionId[] VariantOptionIds { get; set; } = [];
}
