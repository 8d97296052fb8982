/*
 * AddGimli binds this to DefaultPriceCalculator, or to a caller's own implementation.
 */
namespace ProjectGimli.Catalog.Pricing.Services;

public interface IPriceCaluclator
{
}
