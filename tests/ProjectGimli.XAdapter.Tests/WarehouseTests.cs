/*
 * Integration tests for the location and warehouse repositories against the shared Database
 * fixture. Locations are added through request objects, which return a result carrying a status
 * code, an error code or the created entity, and SaveChangesAsync must be called before the rows
 * are persisted. The tests cover parent/type validation, the per-business tree that GetTreeAsync
 * splits by location type, and PutAsync writing back a tree of detached objects built with
 * LocationTreeBuilder. Fresh scopes are used for reads, so each assertion reads from a different
 * scope than the one that wrote the data.
 */
using System.Net;
using ProjectGimli.Inventory.Warehouses.Builders;
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Warehouses.Dtos;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Tests;

[Collection(nameof(Database))]
public class WarehouseTests(Database database)
{
    /// <summary>
    /// Every test gets a new business id, so roots left by other tests stay out of its trees and
    /// parent lookups.
    /// </summary>
    private readonly Guid _businessId = Guid.NewGuid();

    /// <summary>
    /// Adds a root location with the given type and saves it right away. The root is named after
    /// the type, for example "Physical root". The caller's business is used unless businessId
    /// overrides it. The result is dereferenced without a check, so the add must succeed.
    /// </summary>
    private async Task<Location> AddRootAsync(ILocationRepository locations, LocationType type, Guid? businessId = null)
    {
        var result = await locations.AddAsync(new AddLocationRequest { BusinessId = businessId ?? _businessId, Name = $"{type} root", Type = type });
        await locations.SaveChangesAsync();
        return result.Value!;
    }

    [Fact]
    public async Task AddAsync_stores_a_root_and_a_child_that_takes_its_parents_type()
    {
        using var scope = database.Scope();
        var locations = scope.ServiceProvider.GetRequiredService<ILocationRepository>();

        var root = await locations.AddAsync(new AddLocationRequest { BusinessId = _businessId, Name = "Site", Type = LocationType.Virtual });
        Assert.Equal(HttpStatusCode.Created, root.StatusCode);
        await locations.SaveChangesAsync();
        // The child passes only ParentId and no Type; the read below shows that it inherits
        // Virtual from its parent.
        var child = await locations.AddAsync(new AddLocationRequest { BusinessId = _businessId, Name = "Shelf", ParentId = root.Value!.Id });
        await locations.SaveChangesAsync();

        using var reader = database.Scope();
        var readLocations = reader.ServiceProvider.GetRequiredService<ILocationRepository>();
        var found = await readLocations.FindAsync(root.Value.Id);
        Assert.Equal(("Site", LocationType.Virtual, (LocationId?)null), (found!.Name, found.Type, found.ParentId));
        var foundChild = await readLocations.FindAsync(child.Value!.Id);
        Assert.Equal(("Shelf", LocationType.Virtual, (LocationId?)root.Value.Id), (foundChild!.Name, foundChild.Type, foundChild.ParentId));
    }

    [Fact]
    public async Task AddAsync_refuses_parent_and_type_together_or_neither_and_a_parent_it_cannot_find()
    {
        using var scope = database.Scope();
        var locations = scope.ServiceProvider.GetRequiredService<ILocationRepository>();
        var root = await AddRootAsync(locations, LocationType.Physical);
        var deleted = await AddRootAsync(locations, LocationType.Physical);
        // Soft-deletes the root by setting DeletedAt and saving. The cases below expect such a
        // parent to be reported as not found.
        deleted.DeletedAt = DateTimeOffset.UtcNow;
        await locations.SaveChangesAsync();
        // This root is valid but belongs to a different business, so using it as a parent must
        // also fail.
        var otherBusinessRoot = await AddRootAsync(locations, LocationType.Physical, Guid.NewGuid());

        // Each request must be rejected with BadRequest. Giving both ParentId and Type, or
        // neither, fails the exclusivity rule. An unknown, soft-deleted or other-business parent
        // yields ParentNotFound.
        var cases = new (AddLocationRequest Request, string Code)[]
        {
            (new() { BusinessId = _businessId, ParentId = root.Id, Type = LocationType.Physical }, "ParentIdAndTypeMustBeMutuallyExclusive"),
            (new() { BusinessId = _businessId }, "ParentIdAndTypeMustBeMutuallyExclusive"),
            (new() { BusinessId = _businessId, ParentId = LocationId.New(DateTimeOffset.UtcNow) }, "ParentNotFound"),
            (new() { BusinessId = _businessId, ParentId = deleted.Id }, "ParentNotFound"),
            (new() { BusinessId = _businessId, ParentId = otherBusinessRoot.Id }, "ParentNotFound"),
        };
        foreach (var (request, code) in cases)
        {
            var result = await locations.AddAsync(request);
            // Error is optional on the result, so a request that unexpectedly succeeds produces a
            // null code and fails the comparison.
            Assert.Equal((HttpStatusCode.BadRequest, code), (result.StatusCode, result.Error?.Code));
        }
    }

    [Fact]
    public async Task GetTreeAsync_splits_the_business_locations_by_type_and_PutAsync_adds_and_updates()
    {
        Location physical, partner;
        using (var scope = database.Scope())
        {
            var locations = scope.ServiceProvider.GetRequiredService<ILocationRepository>();
            physical = await AddRootAsync(locations, LocationType.Physical);
            await AddRootAsync(locations, LocationType.Virtual);
            partner = await AddRootAsync(locations, LocationType.Partner);
            var deleted = await AddRootAsync(locations, LocationType.Partner);
            deleted.DeletedAt = DateTimeOffset.UtcNow;
            // Five roots are saved. The tree below must drop the soft-deleted partner and the root
            // from the other business, leaving one root per type.
            await AddRootAsync(locations, LocationType.Physical, Guid.NewGuid());
            await locations.SaveChangesAsync();

            var tree = await locations.GetTreeAsync(_businessId);
            Assert.Equal(_businessId, tree.BusinessId);
            Assert.Equal(["Physical root"], tree.PhysicalLocations.Select(x => x.Name));
            Assert.Equal(["Virtual root"], tree.VirtualLocations.Select(x => x.Name));
            // Partners are compared by id because both partner roots share the name "Partner
            // root", and only the one that was not deleted may appear.
            Assert.Equal([partner.Id], tree.PartnerLocations.Select(x => x.Id));
        }

        // The tree as a caller sends it back: new objects, in a new scope, carrying existing ids.
        var added = new Location { Id = LocationId.New(DateTimeOffset.UtcNow), BusinessId = _businessId, Name = "Yard", Type = LocationType.Physical };
        // The tree carries an existing physical root with a new name, a brand-new location and the
        // unchanged partner. It leaves out the virtual root, which the assertions below do not
        // check.
        var sent = LocationTreeBuilder.Create(_businessId)
            .WithLocation(new Location { Id = physical.Id, BusinessId = _businessId, Name = "Renamed", Type = LocationType.Physical })
            .WithLocation(added)
            .WithLocation(new Location { Id = partner.Id, BusinessId = _businessId, Name = partner.Name, Type = LocationType.Partner })
            .Build();
        using (var scope = database.Scope())
        {
            var locations = scope.ServiceProvider.GetRequiredService<ILocationRepository>();
            // PutAsync runs in a scope that never loaded these locations. The result shows that an
            // existing id is updated and an unknown id is added.
            await locations.PutAsync(sent);
            await locations.SaveChangesAsync();
        }

        using (var scope = database.Scope())
        {
            var tree = await scope.ServiceProvider.GetRequiredService<ILocationRepository>().GetTreeAsync(_businessId);
            // After the put, the physical list holds the renamed root and Yard, and the partner
            // list is unchanged.
            Assert.Equal(["Renamed", "Yard"], tree.PhysicalLocations.Select(x => x.Name).Order());
            Assert.Equal([partner.Id], tree.PartnerLocations.Select(x => x.Id));
        }
    }

    [Fact]
    public async Task A_warehouse_reads_back_with_its_location_and_DeleteAsync_removes_it()
    {
        using var scope = database.Scope();
        var location = await AddRootAsync(scope.ServiceProvider.GetRequiredService<ILocationRepository>(), LocationType.Physical);
        var warehouses = scope.ServiceProvider.GetRequiredService<IWarehouseRepository>();
        // The warehouse points at a saved location, and the read-back below checks that this
        // LocationId survives the round trip.
        var warehouse = new Warehouse { Id = WarehouseId.From(Ulid.NewUlid()), BusinessId = _businessId, Name = "Main", LocationId = location.Id };
        await warehouses.AddAsync(warehouse);
        await warehouses.SaveChangesAsync();

        using (var reader = database.Scope())
        {
            var found = await reader.ServiceProvider.GetRequiredService<IWarehouseRepository>().FindAsync(warehouse.Id);
            Assert.Equal(("Main", location.Id), (found!.Name, found.LocationId));
        }

        using (var deleter = database.Scope())
        {
            var repository = deleter.ServiceProvider.GetRequiredService<IWarehouseRepository>();
            // Deleting an unknown warehouse id must not throw or stop the real delete that
            // follows.
            await repository.DeleteAsync(WarehouseId.From(Ulid.NewUlid()));
            await repository.DeleteAsync(warehouse.Id);
            await repository.SaveChangesAsync();
        }

        using var last = database.Scope();
        // A fresh scope shows the delete was saved: FindAsync returns null instead of the
        // warehouse.
        Assert.Null(await last.ServiceProvider.GetRequiredService<IWarehouseRepository>().FindAsync(warehouse.Id));
    }
}
