/*
 * Barcode entity holding a code string and a PrincipleId string, each defaulting to empty.
 */
namespace ProjectGimli.Traits.Barcodes.Entities;

public class Barcode
{
    public BarcodeId Id { get; set; }

    public Guid BusinessId { get; set; }

    public string Code { get; set; } = string.Empty;

    public string PrincipleId { get; set; } = string.Empty;
}
