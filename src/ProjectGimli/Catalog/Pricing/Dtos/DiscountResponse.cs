/*
 * Response shape for a discount on one price. It carries the nullable Value and Percentage, an
 * optional start and end window, and nested condition responses, which default to an empty array.
 */
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.Catalog.Pricing.Dtos;

public class DiscountResponse
{
    public DiscountId Id { get; set; }

    public Guid BusinessId { get; set; }

    public PriceId PriceId { get; set; }

    public string Name { get; set; } = string.Empty;

    public decimal? Value { get; set; }

    public decimal? Percentage { get; set; }

    public DateTimeOffset? StartsAt { get; set; }

    public DateTimeOffset? EndsAt { get; set; }

    public DiscountConditionResponse[] Conditions { get; set; } = [];
}
