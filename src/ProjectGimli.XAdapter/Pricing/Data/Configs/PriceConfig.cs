/*
 * Maps Price for EF Core by storing its Ulid-based ids as 26-character strings, indexing its
 * lookup columns, and linking each price to its catalog item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.XAdapter.Pricing.Data.Configs
{
    public class PriceConfig : IEntityTypeConfiguration<Price>
    {
        public void Configure(EntityTypeBuilder<Price> builder)
        {
            // The 26-character string form of the Ulid is persisted and parsed back on read.
            builder.Property(x => x.Id).HasMaxLength(26)
                                       .HasConversion(x => x.ToString(), x => PriceId.From(Ulid.Parse(x)));

            builder.Property(x => x.CatalogItemId).HasMaxLength(26)
                                                  .HasConversion(x => x.ToString(), x => CatalogItemId.From(Ulid.Parse(x)));

            builder.HasIndex(x => x.CatalogItemId);

            builder.HasIndex(x => x.BusinessId);

            builder.HasIndex(x => x.DeletedAt);

            // Unlike offers, prices are exposed through the item's Prices collection; Restrict
            // refuses deletion of an item that still has prices.
            builder.HasOne(x => x.CatalogItem)
                   .WithMany(x => x.Prices)
                   .HasForeignKey(x => x.CatalogItemId)
                   .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
