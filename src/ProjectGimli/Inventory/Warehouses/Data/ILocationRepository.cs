/*
 * Repository contract for locations on top of ICRUDRepository. It adds creation from a request,
 * reading and writing a whole LocationTree per business, and lookup by id.
 */
using Melrinix.X.Common.Core.Repositories;
using Melrinix.X.Common.Core.Results;
using ProjectGimli.Inventory.Warehouses.Dtos;
using ProjectGimli.Inventory.Warehouses.Entities;
using ProjectGimli.Inventory.Warehouses.Models;

namespace ProjectGimli.Inventory.Warehouses.Data;

public interface ILocationRepository : ICRUDRepository<Location>
{
    /// <summary>
    /// The created location is wrapped in a Result. The example reads its Value right after this
    /// call and saves before adding a child.
    /// </summary>
    Task<Result<Location>> AddAsync(AddLocationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gathers one business's locations into a tree split by type.
    /// </summary>
    Task<LocationTree> GetTreeAsync(Guid businessId, CancellationToken cancellationToken = default);

    Task PutAsync(LocationTree tree, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns null when no location has the given id.
    /// </summary>
    Task<Location?> FindAsync(LocationId id, CancellationToken cancellationToken = default);
}
