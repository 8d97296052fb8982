/*
 * AddGimli resolves this for IGivenQuantityCalculator unless the caller registers its own.
 */
namespace ProjectGimli.Catalog.Offers.Services;

public class DefaultGivenQuantityCalculator : IGivenQuantityCalculator
{
}
