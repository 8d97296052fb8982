/*
 * Typed Ulid key for catalog items. ToString prints only the Ulid text, not the record's default
 * form.
 */
namespace ProjectGimli.Catalog.Items.Entities;

public readonly record struct CatalogItemId(Ulid Value)
{
    public static CatalogItemId From(Ulid value) => new(value);

    public override string ToString() => Value.ToString();
}
