using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Core.Dtos;
using Melrinix.X.Common.Core.Exceptions;
using Melrinix.X.Common.Core.Queries.Criterias;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using X.PagedList;

using ProjectGimli.Catalog.Pricing.Data;
using ProjectGimli.Catalog.Pricing.Entities;
using ProjectGimli.Catalog.Pricing.Exceptions;


namespace ProjectGimli.XAdapter.Pricing.Data;

public class DiscountConditionRepository : CRUDRepository<DiscountCondition>, IDiscountConditionRepository
{
	public DiscountConditionRepository(XDbContext xDbContext) : base(xDbContext)
	{
	}
}
