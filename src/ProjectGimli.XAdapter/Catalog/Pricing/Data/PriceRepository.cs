/*
 * Exposes price persistence through IPriceRepository without adding members, so every operation
 * comes from the generic CRUDRepository base over XDbContext.
 */
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Catalog.Pricing.Data;
using ProjectGimli.Catalog.Pricing.Entities;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.XAdapter.Catalog.Pricing.Data;

public class PriceRepository(XDbContext xDbContext) : CRUDRepository<Price>(xDbContext), IPriceRepository
{
    
}
