/*
 * The response for one variant option, carrying its own, its variant's and its item's ids; Label
 * and Value default to empty strings.
 */
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.Traits.Variants.Dtos.Responses;

public class VariantOptionResponse
{
    public VariantOptionId Id { get; set; }

    public VariantId VariantId { get; set; }

    public ItemId ItemId { get; set; }

    public string Label { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;
}
