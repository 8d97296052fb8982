/*
 * Location entity forming a tree through a nullable ParentId that refers to another Location. A
 * null ParentId marks a root.
 */
namespace ProjectGimli.Inventory.Warehouses.Entities;

public class Location
{
    public LocationId Id { get; set; }

    public Guid BusinessId { get; set; }

    public LocationId? ParentId { get; set; }

    public Location? Parent { get; set; }

    public string Name { get; set; } = string.Empty;

    public LocationType Type { get; set; }

    public DateTimeOffset? DeletedAt { get; set; }
}
