/*
 * AddGimli binds this to DefaultGivenQuantityCalculator, or to a caller's own implementation.
 */
namespace ProjectGimli.Catalog.Offers.Services;

public interface IGivenQuantityCalculator
{
}
