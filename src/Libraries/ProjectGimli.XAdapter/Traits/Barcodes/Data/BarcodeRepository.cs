/*
 * Adds no members: all barcode persistence comes from CRUDRepository over XDbContext, exposed as
 * IBarcodeRepository.
 */
using ProjectGimli.Traits.Barcodes.Data;
using ProjectGimli.Traits.Barcodes.Entities;

namespace ProjectGimli.XAdapter.Traits.Barcodes.Data;

public class BarcodeRepository(XDbContext xDbContext) : CRUDRepository<Barcode>(xDbContext), IBarcodeRepository
{
}
