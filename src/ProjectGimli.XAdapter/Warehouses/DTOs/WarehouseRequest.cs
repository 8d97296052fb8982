/*
 * Request for one warehouse inside a location: an optional id and a name.
 */
using System;

namespace ProjectGimli.XAdapter.Warehouses.DTOs;
public class WarehouseRequest
{
    public Guid? Id { get; set; }
    public string Name { get; set; } = string.Empty;
}
