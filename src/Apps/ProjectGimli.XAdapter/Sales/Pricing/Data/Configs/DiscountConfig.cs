/*
 * Maps discounts to storage, with identifiers kept as 26-character Ulid text. It indexes price,
 * business and deletion time, and ties each discount to one price.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.XAdapter.Pricing.Data.Configs;

public class DiscountConfig : IEntityTypeConfiguration<Discount>
{
	public void Configure(EntityTypeBuilder<Discount> builder)
	{
		builder.Property(x => x.Id)
			.HasMaxLength(26)
			.HasConversion(x => x.ToString(), x => DiscountId.From(Ulid.Parse(x)));
		builder.Property(x => x.PriceId)
			.HasMaxLength(26)
			.HasConversion(x => x.ToString(), x => PriceId.From(Ulid.Parse(x)));

		// The PriceId index supports looking up a price's discounts.
		builder.HasIndex(x => x.PriceId);
		builder.HasIndex(x => x.BusinessId);
		builder.HasIndex(x => x.DeletedAt);

		// Restrict blocks deleting a price while discounts still reference it.
		builder.HasOne(x => x.Price)
			.WithMany(x => x.Discounts)
			.HasForeignKey(x => x.PriceId)
			.OnDelete(DeleteBehavior.Restrict);
	}
}
