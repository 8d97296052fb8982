/*
 * Response copy of a discount condition without its DeletedAt field. Type is a free string, and
 * the value sits in either DecimalValue or StrValue, both nullable.
 */
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.Catalog.Pricing.Dtos;

public class DiscountConditionResponse
{
    public DiscountConditionId Id { get; set; }

    public Guid BusinessId { get; set; }

    public DiscountId DiscountId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public decimal? DecimalValue { get; set; }

    public string? StrValue { get; set; }
}
