/*
 * Stored row for one location. The writer sets a null ParentId on root locations, and Type records
 * the location's kind.
 */
using System;
using Melrinix.X.Common.Core.Entities;

namespace ProjectGimli.XAdapter.Warehouses.Entities;

public class LocationEntity : DeletableGuidEntity
{
	public string Name { get; set; } = string.Empty;
	public Guid? ParentId { get; set; }
	public Guid BusinessId { get; set; }
	public LocationType Type { get; set; }
}
