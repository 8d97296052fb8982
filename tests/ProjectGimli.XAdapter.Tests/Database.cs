using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using ProjectGimli.XAdapter;

namespace ProjectGimli.XAdapter.Tests;

/// <summary>A provider built as a host builds it: an XDbContext on the local PostgreSQL and AddGimli(), on a schema made anew.</summary>
public sealed class Database
{
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("GIMLI_CONNECTION_STRING")
        ?? "Host=localhost;Username=gimli;Password=gimli;Database=gimli";

    public ServiceProvider Provider { get; } = new ServiceCollection()
        .AddDbContext<XDbContext>(x => x.UseNpgsql(ConnectionString))
        .AddGimli()
        .BuildServiceProvider();

    public Database()
    {
        using var scope = Provider.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<XDbContext>();
        context.Database.EnsureDeleted();
        context.Database.EnsureCreated();
    }

    /// <summary>A new scope, as one request of a host: its own XDbContext and repositories.</summary>
    public IServiceScope Scope() => Provider.CreateScope();
}

[CollectionDefinition(nameof(Database))]
public class DatabaseCollection : ICollectionFixture<Database>;
