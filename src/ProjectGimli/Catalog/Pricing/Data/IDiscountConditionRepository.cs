/*
 * The repository through which tests add, read, update and delete discount conditions.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.Catalog.Pricing.Data;

public interface IDiscountConditionRepository : ICRUDRepository<DiscountCondition>
{
}
