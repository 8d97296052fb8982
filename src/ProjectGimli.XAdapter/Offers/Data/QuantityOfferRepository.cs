using Microsoft.EntityFrameworkCore;
using Morabaa.X.Common.Infrastructure.EFCoreAdapter;
using Morabaa.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Offers.Data;
using ProjectGimli.Catalog.Offers.Entities;

namespace ProjectGimli.XAdapter.Offers.Data
{
    public class QuantityOfferRepository : CRUDRepository<QuantityOffer>, IQuantityOfferRepository
    {
        public QuantityOfferRepository(XDbContext xDbContext) : base(xDbContext)
        {
        }
    }

}
