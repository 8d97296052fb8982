/*
 * Repository contract for Quantity that adds nothing beyond ICRURepository<Quantity>.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.Inventory.Items.Data;

public interface IQuantityRepository : ICRURepository<Quantity>
{
}
