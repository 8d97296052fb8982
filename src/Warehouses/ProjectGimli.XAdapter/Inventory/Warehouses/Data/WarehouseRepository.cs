/*
 * Loads and deletes Warehouse entities by WarehouseId through the shared EF Core context, adding
 * id-based lookups to a generic CRUD repository.
 */
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Warehouses.Entities;
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;

namespace ProjectGimli.XAdapter.Inventory.Warehouses.Data
{
    public class WarehouseRepository(XDbContext xDbContext) : CRUDRepository<Warehouse>(xDbContext), IWarehouseRepository
    {
        public async Task DeleteAsync(WarehouseId id, CancellationToken cancellationToken = default)
        {
            var warehouse = await FindAsync(id, cancellationToken);
            // An unknown id returns without error, so deleting a missing warehouse is a no-op.
            if (warehouse == null)
            {
                return;
            }

            await DeleteAsync(warehouse, cancellationToken);
        }

        /// <summary>
        /// DbSet.FindAsync checks entities the context already tracks before querying the database;
        /// AsTask converts its ValueTask to the declared Task.
        /// </summary>
        public Task<Warehouse?> FindAsync(WarehouseId id, CancellationToken cancellationToken = default) => XDbContext
            .Set<Warehouse>()
            .FindAsync([id], cancellationToken: cancellationToken)
            .AsTask();
    }
}
