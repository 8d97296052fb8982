/*
 * A business's locations grouped by type into three init-only arrays, each empty by default rather
 * than null.
 */
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.Inventory.Warehouses.Models;

public class LocationTree
{
    public Guid BusinessId { get; init; }

    public Location[] PhysicalLocations { get; init; } = [];

    public Location[] VirtualLocations { get; init; } = [];

    public Location[] PartnerLocations { get; init; } = [];
}
