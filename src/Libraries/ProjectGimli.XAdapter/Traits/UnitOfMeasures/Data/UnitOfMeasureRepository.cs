/*
 * Binds IUnitOfMeasureRepository to CRUDRepository over XDbContext, adding no members of its own.
 */
using ProjectGimli.Traits.UnitOfMeasures.Data;
using ProjectGimli.Traits.UnitOfMeasures.Entities;

namespace ProjectGimli.XAdapter.Traits.UnitOfMeasures.Data;

public class UnitOfMeasureRepository(XDbContext xDbContext) : CRUDRepository<UnitOfMeasure>(xDbContext), IUnitOfMeasureRepository
{
}
