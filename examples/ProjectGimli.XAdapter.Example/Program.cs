// The host's part: an XDbContext on PostgreSQL, AddGimli(), and a location tree through ILocationRepository.
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Warehouses.Dtos;
using ProjectGimli.Inventory.Warehouses.Entities;
using ProjectGimli.XAdapter;

// Builds a service container with an XDbContext on PostgreSQL and the services from AddGimli,
// creates the schema if it is missing, adds a root location and one child, then prints the
// physical locations one level deep. The connection string comes from GIMLI_CONNECTION_STRING and
// falls back to a local default.
var connectionString = Environment.GetEnvironmentVariable("GIMLI_CONNECTION_STRING")
    ?? "Host=localhost;Username=gimli;Password=gimli;Database=gimli";

await using var provider = new ServiceCollection()
    .AddDbContext<XDbContext>(x => x.UseNpgsql(connectionString))
    .AddGimli()
    .BuildServiceProvider();
// Services are resolved from this scope, so scoped ones such as the DbContext are disposed with
// it.
await using var scope = provider.CreateAsyncScope();
// EnsureCreatedAsync builds the schema only when the database is absent and runs no migrations.
await scope.ServiceProvider.GetRequiredService<XDbContext>().Database.EnsureCreatedAsync();

var locations = scope.ServiceProvider.GetRequiredService<ILocationRepository>();
var businessId = Guid.NewGuid();
var root = await locations.AddAsync(new AddLocationRequest { BusinessId = businessId, Name = "Main site", Type = LocationType.Physical });
await locations.SaveChangesAsync();
// The root is saved first, and its Id is read through root.Value, so a null Value would throw
// here.
await locations.AddAsync(new AddLocationRequest { BusinessId = businessId, Name = "Shelf A", ParentId = root.Value!.Id });
await locations.SaveChangesAsync();

var tree = await locations.GetTreeAsync(businessId);
// Roots are the locations with no ParentId, and each root's children are found by rescanning the
// whole array. A child that falls outside PhysicalLocations is never printed.
foreach (var location in tree.PhysicalLocations.Where(x => x.ParentId == null))
{
    Console.WriteLine($"{location.Name} ({location.Type})");
    foreach (var child in tree.PhysicalLocations.Where(x => x.ParentId == location.Id))
        Console.WriteLine($"  {child.Name}");
}
