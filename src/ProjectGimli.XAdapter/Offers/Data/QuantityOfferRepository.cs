/*
 * Serves IQuantityOfferRepository through the generic CRUDRepository base specialized for
 * QuantityOffer; all of its behavior is inherited.
 */
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Offers.Data;
using ProjectGimli.Catalog.Offers.Entities;

namespace ProjectGimli.XAdapter.Catalog.Offers.Data
{
    public class QuantityOfferRepository : CRUDRepository<QuantityOffer>, IQuantityOfferRepository
    {
        /// <summary>
        /// Only forwards the context to the base constructor.
        /// </summary>
        public QuantityOfferRepository(XDbContext xDbContext) : base(xDbContext)
        {
        }
    }

}
