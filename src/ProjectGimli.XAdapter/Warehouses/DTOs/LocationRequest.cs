/*
 * Request shape for one location: an optional id, a name, nested child locations and the
 * warehouses it holds directly.
 */
using System;
using System.Collections.Generic;

namespace ProjectGimli.XAdapter.Warehouses.DTOs;
public class LocationRequest
{
	public Guid? Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public List<LocationRequest> Children { get; set; } = new();
    public List<WarehouseRequest> Warehouses { get; set; } = new();
}
