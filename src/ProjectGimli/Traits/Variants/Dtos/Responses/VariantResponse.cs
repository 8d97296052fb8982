/*
 * Response shape for a variant of an item, with a string Type and a nested list of option
 * responses.
 */
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.Traits.Variants.Dtos.Responses;

public class VariantResponse
{
    public VariantId Id { get; set; }

    public ItemId ItemId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public VariantOptionResponse[] Options { get; set; } = [];
}
