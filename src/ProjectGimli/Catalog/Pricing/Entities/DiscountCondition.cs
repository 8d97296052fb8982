/*
 * Condition entity attached to one Discount. It holds a string Type and an optional decimal or
 * string value, plus a nullable DeletedAt.
 */
namespace ProjectGimli.Catalog.Pricing.Entities;

public class DiscountCondition
{
    public DiscountConditionId Id { get; set; }

    public Guid BusinessId { get; set; }

    public DiscountId DiscountId { get; set; }

    public Discount? Discount { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public decimal? DecimalValue { get; set; }

    public string? StrValue { get; set; }

    public DateTimeOffset? DeletedAt { get; set; }
}
