/*
 * Maps the Location entity to the database with EF Core. Its Id and ParentId are stored as strings
 * of at most 26 characters and converted back to LocationId by parsing a Ulid. The ParentId
 * converters are hand-built expression trees, so a null string and a null LocationId map to each
 * other instead of being parsed. Configure also indexes BusinessId and ParentId and links each
 * location to an optional parent that cannot be deleted while children reference it.
 */
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Inventory.Warehouses.Data.Configs;

public class LocationConfig :IEntityTypeConfiguration<Location>
{
    /// <summary>
    /// The lambda below must reuse this same ParameterExpression instance in its body and parameter
    /// list.
    /// </summary>
    static readonly ParameterExpression stringParameter = Expression.Parameter(type: typeof(string), name: "x");

   /// <summary>
   /// Builds x == null ? null : (LocationId?)LocationId.From(Ulid.Parse(x)); the Convert gives both
   /// branches the same nullable type.
   /// </summary>
   static readonly Expression<Func<string?, LocationId?>> NullableLocationId =
            Expression.Lambda<Func<string?, LocationId?>>(
                body: Expression.Condition(
                    test: Expression.Equal(stringParameter, Expression.Constant(null, typeof(string))),
                    ifTrue: Expression.Constant(null, typeof(LocationId?)),
                    ifFalse: Expression.Convert(
                        Expression.Call(
                            type: typeof(LocationId),
                            methodName: "From",
                            typeArguments: null,
                            Expression.Call(
                                type: typeof(Ulid),
                                methodName: "Parse",
                                typeArguments: null,
                                stringParameter)),
                        typeof(LocationId?))),
                parameters: stringParameter);


   static readonly ParameterExpression locationIdParameter = Expression.Parameter(type: typeof(LocationId?), name: "x");
    /// <summary>
    /// Null stays null; otherwise ToString is called through object's method, which dispatches
    /// virtually to LocationId's override.
    /// </summary>
    static readonly Expression<Func<LocationId?, string?>> NullableString =
            Expression.Lambda<Func<LocationId?, string?>>(
                body: Expression.Condition(
                    test: Expression.Equal(locationIdParameter, Expression.Constant(null, typeof(LocationId?))),
                    ifTrue: Expression.Constant(null, typeof(string)),
                    ifFalse: Expression.Call(locationIdParameter, typeof(object).GetMethod(nameof(object.ToString))!)),
                parameters: locationIdParameter);

    public void Configure(EntityTypeBuilder<Location> builder)
    {

        // 26 is the length of a Ulid's string form.
        builder.Property(x => x.Id)
      .HasMaxLength(26)
       .HasConversion(x => x.ToString(), x => LocationId.From(Ulid.Parse(x)))
       ;
        builder.Property(x => x.ParentId)
      .HasMaxLength(26)
       .HasConversion(NullableString!, NullableLocationId!)
       ;
        builder.HasIndex(x => x.BusinessId);

        builder.HasIndex(x => x.ParentId);

        // WithMany() without a navigation means Location exposes no collection of its children.
        builder.HasOne(x => x.Parent).WithMany()
        .HasForeignKey(x => x.ParentId)
        .OnDelete(DeleteBehavior.Restrict);
    }
}
