/*
 * Request to upsert one business's warehouse tree, with its root locations split into three lists
 * by kind: virtual, physical and partner.
 */
using System;
using System.Collections.Generic;

namespace ProjectGimli.XAdapter.Warehouses.DTOs;
public class UpsertWarehouseTreeRequest
{
    public Guid BusinessId { get; set; }
    public List<LocationRequest> VirtualLocations { get; set; } = new();
    public List<LocationRequest> PhysicalLocations { get; set; } = new();
    public List<LocationRequest> PartnerLocations { get; set; } = new();
}
