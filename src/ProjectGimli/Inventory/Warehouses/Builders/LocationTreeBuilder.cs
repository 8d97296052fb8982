/*
 * Collects locations for one business and splits them by Type into a LocationTree. Create fixes
 * the business id, WithLocation appends and chains, and Build produces the tree.
 */
using ProjectGimli.Inventory.Warehouses.Entities;
using ProjectGimli.Inventory.Warehouses.Models;

namespace ProjectGimli.Inventory.Warehouses.Builders;

public class LocationTreeBuilder
{
    private readonly Guid _businessId;
    /// <summary>
    /// Insertion order is kept and duplicates are not removed.
    /// </summary>
    private readonly List<Location> _locations = [];

    private LocationTreeBuilder(Guid businessId) => _businessId = businessId;

    public static LocationTreeBuilder Create(Guid businessId) => new(businessId);

    public LocationTreeBuilder WithLocation(Location location)
    {
        _locations.Add(location);
        return this;
    }

    /// <summary>
    /// Each call makes fresh arrays, keeping WithLocation order within each group. For example,
    /// adding Physical, Partner and Physical gives 2 physical, 0 virtual and 1 partner locations. A
    /// Type value outside the three named members lands in none of the arrays.
    /// </summary>
    public LocationTree Build() => new()
    {
        BusinessId = _businessId,
        PhysicalLocations = _locations.Where(x => x.Type == LocationType.Physical).ToArray(),
        VirtualLocations = _locations.Where(x => x.Type == LocationType.Virtual).ToArray(),
        PartnerLocations = _locations.Where(x => x.Type == LocationType.Partner).ToArray(),
    };
}
