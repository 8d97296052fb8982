/*
 * Maps Warehouse for Entity Framework Core: Ids stored as Ulid strings, BusinessId and LocationId
 * indexed, and each warehouse tied to one Location that Restrict keeps from being deleted while
 * referenced.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Inventory.Warehouses.Data.Configs;

public class WarehouseConfig : IEntityTypeConfiguration<Warehouse>
{
    public void Configure(EntityTypeBuilder<Warehouse> builder)
    {

        // A Ulid's text form is 26 characters, which fixes the column length; reading a stored
        // value that isn't a valid Ulid makes Ulid.Parse throw.
        builder.Property(x => x.Id)
      .HasMaxLength(26)
       .HasConversion(x => x.ToString(), x => WarehouseId.From(Ulid.Parse(x)))
       ;

        builder.Property(x => x.LocationId)
              .HasMaxLength(26)
              .HasConversion(x => x.ToString(), x => LocationId.From(Ulid.Parse(x)));


        builder.HasIndex(x => x.BusinessId);
        builder.HasIndex(x => x.LocationId);
        
         // foreign keys
        builder.HasOne(x => x.Location).WithMany()
        .HasForeignKey(x => x.LocationId)
        .OnDelete(DeleteBehavior.Restrict);
    }
}
