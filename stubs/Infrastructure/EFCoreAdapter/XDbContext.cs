// Stand-in for X.Common's XDbContext: its model holds the entity configurations of every loaded assembly that builds on X.Common.
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace Melrinix.X.Common.Infrastructure.EFCoreAdapter;

public class XDbContext(DbContextOptions<XDbContext> options) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        var name = typeof(XDbContext).Assembly.GetName().Name;
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()
                     .Where(x => x.GetReferencedAssemblies().Any(y => y.Name == name)))
        {
            modelBuilder.ApplyConfigurationsFromAssembly(assembly);
        }
    }
}
