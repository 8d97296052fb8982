/*
 * Provides IQuantityRepository persistence for Quantity entities by inheriting all behaviour from
 * the CRURepository base, which it binds to the XDbContext passed in.
 */
using Melrinix.X.Common.Core.Extensions;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;

using ProjectGimli.Inventory.Items.Data;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.XAdapter.Inventory.Items.Data;

public class QuantityRepository : CRURepository<Quantity>, IQuantityRepository
{
    public QuantityRepository(XDbContext xDbContext) : base(xDbContext)
    {
    }
}
