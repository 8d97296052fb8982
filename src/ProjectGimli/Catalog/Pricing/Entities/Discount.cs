/*
 * Discount entity hanging off one Price by PriceId. Value and Percentage are both nullable, and
 * StartsAt and EndsAt are optional bounds. It owns a list of DiscountCondition rows and has a
 * nullable DeletedAt field.
 */
namespace ProjectGimli.Catalog.Pricing.Entities;

public class Discount
{
    public DiscountId Id { get; set; }

    public Guid BusinessId { get; set; }

    public PriceId PriceId { get; set; }

    public Price? Price { get; set; }

    public string Name { get; set; } = string.Empty;

    public decimal? Value { get; set; }

    public decimal? Percentage { get; set; }

    public DateTimeOffset? StartsAt { get; set; }

    public DateTimeOffset? EndsAt { get; set; }

    public DateTimeOffset? DeletedAt { get; set; }

    public List<DiscountCondition> Conditions { get; set; } = [];
}
