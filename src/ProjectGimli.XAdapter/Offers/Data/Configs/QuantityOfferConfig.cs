/*
 * Maps QuantityOffer for EF Core by storing its Ulid-based ids as 26-character strings, indexing
 * its lookup columns, and linking each offer to one catalog item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Offers.Entities;

namespace ProjectGimli.XAdapter.Offers.Data.Configs
{
    public class QuantityOfferConfig : IEntityTypeConfiguration<QuantityOffer>
    {
        public void Configure(EntityTypeBuilder<QuantityOffer> builder)
        {
            // Converted to the Ulid's 26-character text form on write and parsed back with
            // Ulid.Parse on read.
            builder.Property(x => x.Id).HasMaxLength(26)
                                       .HasConversion(x => x.ToString(), x => QuantityOfferId.From(Ulid.Parse(x)));

            builder.Property(x => x.CatalogItemId).HasMaxLength(26)
                                                  .HasConversion(x => x.ToString(), x => CatalogItemId.From(Ulid.Parse(x)));

            builder.HasIndex(x => x.CatalogItemId);

            builder.HasIndex(x => x.BusinessId);

            builder.HasIndex(x => x.DeletedAt);

            // WithMany() without a navigation leaves the catalog item with no offers collection;
            // Restrict blocks deleting an item that offers still reference.
            builder.HasOne(x => x.CatalogItem)
                   .WithMany()
                   .HasForeignKey(x => x.CatalogItemId)
                   .OnDelete(DeleteBehavior.Restrict);
        }
    }

}
