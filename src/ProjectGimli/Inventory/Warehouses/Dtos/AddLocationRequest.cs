/*
 * Input for adding a location. A null ParentId means a root, and Type may be left null.
 */
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.Inventory.Warehouses.Dtos;

public class AddLocationRequest
{
    public Guid BusinessId { get; set; }

    public LocationId? ParentId { get; set; }

    public string Name { get; set; } = string.Empty;

    public LocationType? Type { get; set; }
}
