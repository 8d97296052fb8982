/*
 * Binds ICatalogItemRepository to the generic CRUDRepository base specialized for CatalogItem and
 * adds no members, so all of its behavior comes from that base.
 */
using Microsoft.EntityFrameworkCore;
using Morabaa.X.Common.Infrastructure.EFCoreAdapter;
using Morabaa.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Catalog.Files.Data;
using ProjectGimli.Catalog.Files.Entities;
using ProjectGimli.Catalog.Items.Data;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Common;
using ProjectGimli.Traits.Labels.Data;
using ProjectGimli.Traits.Variants.Data;

namespace ProjectGimli.XAdapter.Catalog.Data
{
    public class CatalogItemRepository : CRUDRepository<CatalogItem>, ICatalogItemRepository
    {
        /// <summary>
        /// Forwards the context to the base unchanged; this class keeps no state of its own.
        /// </summary>
        public CatalogItemRepository(XDbContext xDbContext) : base(xDbContext)
        {
        }
    }
}
