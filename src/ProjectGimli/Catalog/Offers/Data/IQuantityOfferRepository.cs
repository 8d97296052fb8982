/*
 * The repository through which tests add, read, update and delete quantity offers.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Catalog.Offers.Entities;

namespace ProjectGimli.Catalog.Offers.Data;

public interface IQuantityOfferRepository : ICRUDRepository<QuantityOffer>
{
}
