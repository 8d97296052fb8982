/*
 * Repository contract for warehouses on top of ICRUDRepository. It adds delete by id and a lookup
 * that returns null when nothing matches.
 */
using Melrinix.X.Common.Core.Repositories;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.Inventory.Warehouses.Data;

public interface IWarehouseRepository : ICRUDRepository<Warehouse>
{
    Task DeleteAsync(WarehouseId id, CancellationToken cancellationToken = default);

    Task<Warehouse?> FindAsync(WarehouseId id, CancellationToken cancellationToken = default);
}
