/*
 * Builds a warehouse tree from location and warehouse rows loaded through two repositories,
 * optionally narrowed to one business id. Read and ReadAsync load both row sets into arrays and
 * pass them to Process. Process picks the root locations, meaning those with no parent, and sorts
 * them by type. For each root, the entity overload of FillChildren attaches the root's warehouses
 * and then calls the builder overload. That overload recurses through child locations by matching
 * ParentId against the full location list.
 */
using System.Diagnostics.CodeAnalysis;

using ProjectGimli.Abstractions.Warehouses.Builders;
using ProjectGimli.Abstractions.Warehouses.Models;
using ProjectGimli.Abstractions.Warehouses.Services;
using ProjectGimli.Impl.Warehouses.Builders;
using ProjectGimli.XAdapter.Warehouses.Entities;
using ProjectGimli.XAdapter.Warehouses.Repositories;

namespace ProjectGimli.XAdapter.Warehouses.Services
{
    public class DbWarehouseTreeReader : IWarehouseTreeReader<Guid?>
    {
        private readonly ILocationRepository _locationRepository;
        private readonly IWarehouseRepository _warehouseRepository;

        public DbWarehouseTreeReader(
            ILocationRepository locationRepository,
            IWarehouseRepository warehouseRepository)
        {
            _locationRepository = locationRepository;
            _warehouseRepository = warehouseRepository;
        }

        public virtual IWarehouseTree Read(Guid? data)
        {
            var warehouses = Array.Empty<WarehouseEntity>();
            var locations = Array.Empty<LocationEntity>();
            // A null id means no filter, so every warehouse and location row is loaded.
            if (data != null)
            {
                // Skip 0 and take int.MaxValue return every matching row. ToArray materializes the
                // rows once because Process and FillChildren scan these collections repeatedly.
                warehouses = _warehouseRepository.GetFiltered(
                    x => x.BusinessId == data.Value, 0, int.MaxValue).ToArray();
                locations = _locationRepository.GetFiltered(
                    x => x.BusinessId == data.Value, 0, int.MaxValue).ToArray();
            }
            else
            {
                warehouses = _warehouseRepository.Get(0, int.MaxValue).ToArray();
                locations = _locationRepository.Get(0, int.MaxValue).ToArray();
            }

            return Process(locations, warehouses);
        }

        public virtual async Task<IWarehouseTree> ReadAsync(Guid? data)
        {
            var warehouses = Array.Empty<WarehouseEntity>();
            var locations = Array.Empty<LocationEntity>();
            IEnumerable<WarehouseEntity> warehouseResult;
            if (data != null)
            {
                // The warehouse query is awaited before the location query starts, so the two run
                // one after the other rather than concurrently.
                warehouseResult =
                    await _warehouseRepository.GetFilteredAsync(x => x.BusinessId == data.Value, 0, int.MaxValue);
                warehouses = warehouseResult.ToArray();
                locations = (await _locationRepository.GetFilteredAsync(x => x.BusinessId == data.Value, 0, int.MaxValue))
                    .ToArray();
            }
            else
            {
                warehouseResult = await _warehouseRepository.GetAsync(0, int.MaxValue);
                warehouses = warehouseResult.ToArray();
                locations = (await _locationRepository.GetAsync(0, int.MaxValue)).ToArray();
            }

            return Process(locations, warehouses);
        }

        [SuppressMessage("Major Code Smell", "S3776:Cognitive Complexity of methods should not be too high",
            Justification = "Complexity is Acceptable")]
        protected virtual IWarehouseTree Process(
            IEnumerable<LocationEntity> locations,
            IEnumerable<WarehouseEntity> warehouses)
        {
            var virtualLocations = new List<LocationEntity>();
            var partnerLocations = new List<LocationEntity>();
            var physicalLocations = new List<LocationEntity>();
            foreach (var location in locations)
            {
                // Only roots start a branch; nested locations are reached later through recursion
                // in FillChildren.
                if (location.ParentId == null)
                {
                    switch (location.Type)
                    {
                        case LocationType.Virtual:
                            virtualLocations.Add(location);
                            break;

                        case LocationType.Partner:
                            partnerLocations.Add(location);
                            break;

                        case LocationType.Physical:
                            physicalLocations.Add(location);
                            break;

                        // A root of any other type is dropped together with its whole subtree,
                        // because descendants are reached only from their root.
                        default:
                            break;
                    }
                }
            }

            // Roots are added in group order (virtual, then partner, then physical), each group
            // keeping source order.
            var treeBuilder = new WarehouseTreeBuilder();
            foreach (var virtualLocation in virtualLocations)
            {
                treeBuilder.WithVirtualLocation(
                    FillChildren(virtualLocation, locations, warehouses).Build());
            }

            foreach (var partnerLocationEntity in partnerLocations)
            {
                treeBuilder.WithPartnerLocation(
                    FillChildren(partnerLocationEntity, locations, warehouses).Build());
            }

            foreach (var physicalLocationEntity in physicalLocations)
            {
                treeBuilder.WithPhysicalLocation(
                    FillChildren(physicalLocationEntity, locations, warehouses).Build());
            }

            return treeBuilder.Build();
        }

        /// <summary>
        /// The first argument is the builder for a parent location and the second holds that
        /// parent's direct children. Each child gets its own builder with its warehouses, is filled
        /// recursively, built, and attached to the parent. An empty child list returns the builder
        /// unchanged, which ends the recursion. Example: for root A with child B, and B with child
        /// C, C is built first, then nested into B, then B into A.
        /// </summary>
        protected virtual ILocationBuilder FillChildren(
            ILocationBuilder builder,
            IEnumerable<LocationEntity> locations,
            IEnumerable<WarehouseEntity> warehouseEntities,
            IEnumerable<LocationEntity> allLocations)
        {
            foreach (var location in locations)
            {
                ILocationBuilder newBuilder = new LocationBuilder()
                    .WithId(location.Id)
                    .WithName(location.Name)
                    .WithBusinessId(location.BusinessId);
                // Every location scans the full warehouse collection, so the cost grows with
                // locations times warehouses.
                foreach (var warehouseEntity in warehouseEntities.Where(x => x.LocationId == location.Id))
                {
                    newBuilder = newBuilder.WithWarehouse(
                        new WarehouseBuilder()
                            .WithId(warehouseEntity.Id)
                            .WithName(warehouseEntity.Name)
                            .WithBusinessId(warehouseEntity.BusinessId)
                            .WithLocationId(warehouseEntity.LocationId)
                            .Build());
                }

                builder = builder.WithChildLocation(FillChildren(
                    newBuilder,
                    allLocations.Where(x => x.ParentId != null && x.ParentId == location.Id),
                    warehouseEntities, allLocations)
                    .Build());
            }

            return builder;
        }

        /// <summary>
        /// Here the locations argument is the full location list. It is used both to find this
        /// entity's direct children and, further down, as allLocations.
        /// </summary>
        protected virtual ILocationBuilder FillChildren(
            LocationEntity entity,
            IEnumerable<LocationEntity> locations,
            IEnumerable<WarehouseEntity> warehouseEntities)
        {
            ILocationBuilder builder = new LocationBuilder()
                .WithId(entity.Id)
                .WithName(entity.Name)
                .WithBusinessId(entity.BusinessId);
            foreach (var warehouseEntity in warehouseEntities.Where(x => x.LocationId == entity.Id))
            {
                builder = builder.WithWarehouse(
                    new WarehouseBuilder()
                        .WithId(warehouseEntity.Id)
                        .WithName(warehouseEntity.Name)
                        .WithBusinessId(warehouseEntity.BusinessId)
                        .WithLocationId(warehouseEntity.LocationId)
                        .Build());
            }

            // Only locations whose ParentId equals this entity's id are passed as children; the
            // full list is passed along for deeper levels.
            return FillChildren(builder, locations.Where(x => x.ParentId != null && x.ParentId == entity.Id),
                warehouseEntities, locations);
        }
    }
}
