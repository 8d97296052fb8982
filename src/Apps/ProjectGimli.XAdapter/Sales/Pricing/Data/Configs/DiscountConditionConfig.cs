/*
 * Maps discount conditions to storage, with both identifiers stored as 26-character text. It
 * indexes business and deletion time, and links each condition to one discount.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.XAdapter.Pricing.Data.Configs;

public class DiscountConditionConfig : IEntityTypeConfiguration<DiscountCondition>
{
	public void Configure(EntityTypeBuilder<DiscountCondition> builder)
	{

		// Id is converted through its Value, while DiscountId is written with ToString and parsed
		// back as a Ulid.
		builder.Property(x => x.Id)
			.HasMaxLength(26)
			.HasConversion(x => x.Value, x => DiscountConditionId.From(x));
		builder.Property(x => x.DiscountId)
			.HasMaxLength(26)
			.HasConversion(x => x.ToString(), x => DiscountId.From(Ulid.Parse(x)));
		builder.HasIndex(x => x.BusinessId);
		builder.HasIndex(x => x.DeletedAt);
		// Restrict makes deleting a discount that still has conditions fail instead of cascading.
		builder.HasOne(x => x.Discount)
			.WithMany(x => x.Conditions)
			.HasForeignKey(x => x.DiscountId)
			.OnDelete(DeleteBehavior.Restrict);
	}
}
