/*
 * Serves discount conditions through the shared generic CRUD repository over the X EF Core
 * context, under the catalog's discount condition repository interface.
 */
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;

using ProjectGimli.Catalog.Pricing.Data;
using ProjectGimli.Catalog.Pricing.Entities;


namespace ProjectGimli.XAdapter.Pricing.Data;

public class DiscountConditionRepository : CRUDRepository<DiscountCondition>, IDiscountConditionRepository
{
	/// <summary>
	/// Hands the context to the base repository and adds no state or queries of its own.
	/// </summary>
	public DiscountConditionRepository(XDbContext xDbContext) : base(xDbContext)
	{
	}
}
