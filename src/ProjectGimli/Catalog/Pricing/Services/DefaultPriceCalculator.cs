/*
 * AddGimli resolves this for IPriceCaluclator unless the caller registers its own.
 */
namespace ProjectGimli.Catalog.Pricing.Services;

public class DefaultPriceCalculator : IPriceCaluclator
{
}
