/*
 * Registers the module's services as scoped dependency-injection registrations. AddGimli chains
 * the catalog, inventory, traits and gateway groups in that order and returns the same collection
 * so calls can be chained. The only pluggable step is the pair of calculators: AddCatalog
 * registers its repositories and then hands the collection to a caller-supplied delegate, which
 * AddDefaultCalculators fills by default.
 */
using Microsoft.Extensions.DependencyInjection;
using ProjectGimli.Inventory.Bookkeeping.Data;
using ProjectGimli.XAdapter.Traits.UnitOfMeasures.Data;
using ProjectGimli.XAdapter.Traits.Barcodes.Data;
using ProjectGimli.XAdapter.Catalog.Items.Data;
using ProjectGimli.XAdapter.Catalog.Offers.Data;
using ProjectGimli.XAdapter.Catalog.Pricing.Data;
using ProjectGimli.XAdapter.Inventory.Bookkeeping.Data;
using ProjectGimli.XAdapter.Inventory.Items.Data;
using ProjectGimli.Gateway.Items.AddItem;
using ProjectGimli.XAdapter.Inventory.Warehouses.Data;
using ProjectGimli.XAdapter.Traits.Variants.Data;
using ProjectGimli.Catalog.Items.Data;
using ProjectGimli.Catalog.Offers.Services;
using ProjectGimli.Catalog.Pricing.Services;
using ProjectGimli.Traits.Barcodes.Data;
using ProjectGimli.Traits.UnitOfMeasures.Data;
using ProjectGimli.Traits.Variants.Data;
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Items.Data;
using ProjectGimli.Catalog.Pricing.Data;
using ProjectGimli.Catalog.Offers.Data;

namespace ProjectGimli.XAdapter;

public static class Extensions
{
    /// <summary>
    /// Uses AddDefaultCalculators as the calculator step, so the catalog gets
    /// DefaultGivenQuantityCalculator and DefaultPriceCalculator.
    /// </summary>
    public static IServiceCollection AddGimli(this IServiceCollection services)
    {
        return services.AddGimli(AddDefaultCalculators);
    }
    
    /// <summary>
    /// A custom addCalculators takes the place of AddDefaultCalculators rather than adding to it.
    /// If the delegate registers no IGivenQuantityCalculator or IPriceCaluclator, neither interface
    /// is registered by this method.
    /// </summary>
    public static IServiceCollection AddGimli(this IServiceCollection services,
        Func<IServiceCollection, IServiceCollection> addCalculators)
    {
        return services.AddCatalog(addCalculators).AddInventory().AddTraits().AddGateway();
        
    }

    public static IServiceCollection AddGateway(this IServiceCollection services)
    {
        // Scoped lifetime gives each scope, such as one web request, its own handler, so it shares
        // that scope's repository instances.
        return services.AddScoped<IAddItemHandler, AddItemHandler>();
    }
    public static IServiceCollection AddTraits(this IServiceCollection services)
    {
        return services.AddScoped<IBarcodeRepository, BarcodeRepository>()
            .AddScoped<IUnitOfMeasureRepository, UnitOfMeasureRepository>()
            .AddScoped<IVariantRepository, VariantRepository>();
    }

    public static IServiceCollection AddInventory(this IServiceCollection services)
    {
        return services.AddScoped<IStockMovementRepository, StockMovementRepository>()
            .AddScoped<IStorableItemRepository, StorableItemRepository>()
            .AddScoped<IQuantityRepository, QuantityRepository>()
            .AddScoped<IStorablesJournal, StorablesJournal>()
            .AddScoped<ILocationRepository, LocationRepository>()
            .AddScoped<IWarehouseRepository, WarehouseRepository>();
    }

    public static IServiceCollection AddCatalog(this IServiceCollection services,
        Func<IServiceCollection, IServiceCollection> addCalculators)
    {
        // The delegate's return value is discarded here, so these registrations stay on the
        // collection whatever the delegate returns.
        services.AddScoped<ICatalogItemRepository, CatalogItemRepository>()
            .AddScoped<IPriceRepository, PriceRepository>()
            .AddScoped<IDiscountRepository, DiscountRepository>()
            .AddScoped<IDiscountConditionRepository, DiscountConditionRepository>()
            .AddScoped<IQuantityOfferRepository, QuantityOfferRepository>();
        
        // Runs after the repositories are registered. With the default delegate the collection
        // that comes back is the same one, now holding both calculators.
        return addCalculators.Invoke(services);
    }

    public static IServiceCollection AddDefaultCalculators(IServiceCollection services)
    {
        return services.AddScoped<IGivenQuantityCalculator, DefaultGivenQuantityCalculator>()
            .AddScoped<IPriceCaluclator, DefaultPriceCalculator>();
    }
}
