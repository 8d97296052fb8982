using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Traits.Barcodes.Entities;

namespace ProjectGimli.Traits.Barcodes.Data;

/// <summary>
/// Declares nothing beyond ICRUDRepository, so barcodes are read, written and deleted through it.
/// </summary>
public interface IBarcodeRepository : ICRUDRepository<Barcode>
{
}
