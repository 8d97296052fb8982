/*
 * Stores and reads warehouse locations for a business through the EF Core context it inherits from
 * the generic CRUD repository. AddAsync stages one new location, which takes its type from an
 * existing parent in the same business or is given one directly as a root. GetTreeAsync folds
 * every non-deleted location of a business into a tree builder. PutAsync writes a whole tree back
 * by sorting its locations into inserts and updates. The writing methods only stage entities in
 * the context, so nothing is stored until the context is saved.
 */
using ProjectGimli.Inventory.Warehouses.Builders;
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Warehouses.Dtos;
using ProjectGimli.Inventory.Warehouses.Entities;
using ProjectGimli.Inventory.Warehouses.Models;
using Microsoft.EntityFrameworkCore;
using Melrinix.X.Common.Core.Results;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter.Repositories;
using System.Net;

namespace ProjectGimli.XAdapter.Inventory.Warehouses.Data
{
    public class LocationRepository(XDbContext xDbContext) : CRUDRepository<Location>(xDbContext), ILocationRepository
    {
        public virtual async Task<Result<Location>> AddAsync(AddLocationRequest request, CancellationToken cancellationToken = default)
        {
            // This fails when both are null or both are set, so exactly one must be given: a child
            // has ParentId only and a root has Type only.
            if ((request.ParentId == null) == (request.Type == null))
                return Result<Location>.Failure(new Error("ParentIdAndTypeMustBeMutuallyExclusive", "ParentId and Type must be mutually exclusive."), HttpStatusCode.BadRequest);

            var now = DateTimeOffset.UtcNow;

            if (request.ParentId != null)
            {
                // Soft-deleted rows and rows of other businesses are filtered out, so a parent
                // that belongs to another business is reported as not found.
                var parent = await XDbContext
                    .Set<Location>()
                    .Where(x => x.DeletedAt == null)
                    .Where(x => x.BusinessId == request.BusinessId)
                    .Where(x => x.Id == request.ParentId)
                    .Select(x => new
                    {
                        x.Id,
                        x.Type,
                    })
                    .SingleOrDefaultAsync(cancellationToken);

                if (parent == null)
                    return Result<Location>.Failure(new Error("ParentNotFound", "The specified parent location was not found."), HttpStatusCode.BadRequest);

                // This writes the parent's type into the caller's request object, which changes
                // it.
                request.Type = parent.Type;
            }

            // This guards the request.Type.Value read below.
            if (request.Type == null)
            {
                return Result<Location>.Failure(new Error("TypeNotSpecified", "Type must be specified."), HttpStatusCode.BadRequest);
            }

            // The id is generated from the timestamp captured once at the start of the method.
            var location = new Location
            {
                Id = LocationId.New(now),
                BusinessId = request.BusinessId,
                ParentId = request.ParentId,
                Name = request.Name,
                Type = request.Type.Value,
            };

            // The location is only staged here, yet Created is returned.
            await XDbContext
                .Set<Location>()
                .AddAsync(location, cancellationToken);

            return Result<Location>.Success(location, HttpStatusCode.Created);
        }

        public async Task<LocationTree> GetTreeAsync(Guid businessId, CancellationToken cancellationToken = default)
        {
            var locations = await XDbContext
                .Set<Location>()
                .Where(x => x.DeletedAt == null)
                .Where(x => x.BusinessId == businessId)
                .ToArrayAsync(cancellationToken);

            var builder = LocationTreeBuilder.Create(businessId);

            foreach (var location in locations)
            {
                // Reassigning the builder keeps this correct whether WithLocation returns the same
                // builder or a new one.
                builder = builder.WithLocation(location);
            }

            return builder.Build();
        }

        public virtual async Task PutAsync(LocationTree tree, CancellationToken cancellationToken = default)
        {
            // Distinct means an id that occurs in more than one collection is queried only once.
            var ids = tree.PhysicalLocations.Select(x => x.Id)
                .Concat(tree.VirtualLocations.Select(x => x.Id))
                .Concat(tree.PartnerLocations.Select(x => x.Id))
                .Distinct()
                .ToArray();

            // This lookup filters neither business nor DeletedAt, so a soft-deleted row with a
            // matching id counts as existing. AsNoTracking keeps these copies out of the change
            // tracker, so UpdateRange can attach the tree's own instances without a key conflict.
            var existingLocations = await XDbContext
                .Set<Location>()
                .AsNoTracking()
                .Where(x => ids.Contains(x.Id))
                .ToArrayAsync(cancellationToken);

            var existingLocationsById = existingLocations
                .ToDictionary(x => x.Id);

            List<Location> locationsToUpdate = [];
            List<Location> locationsToAdd = [];

            foreach (var location in tree.PhysicalLocations)
            {
                // An id that is missing from the database queues the location for insert,
                // otherwise for update. A location listed in two collections is queued twice.
                if (existingLocationsById.GetValueOrDefault(location.Id) == null)
                {
                    locationsToAdd.Add(location);
                    continue;
                }

                locationsToUpdate.Add(location);
            }

            foreach (var location in tree.VirtualLocations)
            {
                if (existingLocationsById.GetValueOrDefault(location.Id) == null)
                {
                    locationsToAdd.Add(location);
                    continue;
                }

                locationsToUpdate.Add(location);
            }

            foreach (var location in tree.PartnerLocations)
            {
                if (existingLocationsById.GetValueOrDefault(location.Id) == null)
                {
                    locationsToAdd.Add(location);
                    continue;
                }

                locationsToUpdate.Add(location);
            }

            // Update existing locations
            if (locationsToUpdate.Count > 0)
            {
                // UpdateRange marks each entity as fully modified, so all of its columns are
                // written.
                XDbContext
                    .Set<Location>()
                    .UpdateRange(locationsToUpdate);
            }

            // Add new locations
            if (locationsToAdd.Count > 0)
            {
                await XDbContext
                    .Set<Location>()
                    .AddRangeAsync(locationsToAdd, cancellationToken);
            }
        }

        /// <summary>
        /// FindAsync returns an entity already tracked by the context before it queries the
        /// database. It does not filter on DeletedAt or business.
        /// </summary>
        public virtual Task<Location?> FindAsync(LocationId id, CancellationToken cancellationToken = default) => XDbContext
            .Set<Location>()
            .FindAsync([id], cancellationToken: cancellationToken)
            .AsTask();
    }
}
