/*
 * Typed key for barcodes, backed by a long.
 */
namespace ProjectGimli.Traits.Barcodes.Entities;

public readonly record struct BarcodeId(long Value)
{
    public static BarcodeId From(long value) => new(value);

    public override string ToString() => Value.ToString();
}
