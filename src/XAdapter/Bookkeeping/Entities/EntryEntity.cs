using Morabaa.X.Common.Core.Entities;
using ProjectGimli.Abstractions.Bookkeeping.Models;
using ProjectGimli.Impl.Accessories.Builders;
using ProjectGimli.Impl.Bookkeeping.Builders;

namespace ProjectGimli.XAdapter.Bookkeeping.Entities;

/// <summary>
/// Storage row for one quantity change. TransactionId links it to its TransactionEntity, which
/// holds no entries itself.
/// </summary>
public class EntryEntity : GuidEntity
{
    /// <summary>
    ///     The collection's owner identification labeling
    /// </summary>
    public Guid BusinessId { get; set; }

    /// <summary>
    ///     The serial number of the entry
    /// </summary>
    public long Serial { get; set; }

    /// <summary>
    ///     The id of the transaction that this entry belongs to
    /// </summary>
    public Guid TransactionId { get; set; }

    /// <summary>
    ///     The id of the principle to quantity to which the entry belongs
    /// </summary>
    public Guid PrincipleId { get; set; }

    /// <summary>
    ///     The id of the warehouse in which the entry defines quantity changes
    /// </summary>
    public Guid WarehouseId { get; set; }

    /// <summary>
    ///     The amount of change in quantity, this amount is neither positive nor negative
    /// </summary>
    public decimal Amount { get; set; }

    /// <summary>
    ///     The type in-out of the quantity change
    /// </summary>
    public IEntry.EntryType Type { get; set; }

    /// <summary>
    ///     The time of the creation of the entry
    /// </summary>
    public DateTimeOffset Timestamp { get; set; }

    /// <summary>
    /// Serial and TransactionId are not handed to the builder, so the returned model never carries
    /// them. Amount, PrincipleId and WarehouseId are regrouped into one item quantity.
    /// </summary>
    public IEntry ToModel()
    {
        return new EntryBuilder()
            .WithType(Type)
            .WithId(Id)
            .WithBusinessId(BusinessId)
            .WithCreatedAt(CreatedAt)
            .WithQuantity(new ItemQuantityBuilder()
                .WithAmount(Amount)
                .WithPrincipleId(PrincipleId)
                .WithWarehouseId(WarehouseId)
                .Build())
            .WithTimestamp(Timestamp)
            .Build();
    }

    /// <summary>
    /// TransactionId comes from the argument, not the entry. Serial is not set, so it stays at its
    /// default of zero.
    /// </summary>
    public static EntryEntity FromModel(IEntry entry, Guid transactionId)
    {
        return new EntryEntity
        {
            Id = entry.Id,
            BusinessId = entry.BusinessId,
            CreatedAt = entry.CreatedAt,
            TransactionId = transactionId,
            PrincipleId = entry.Quantity.PrincipleId,
            WarehouseId = entry.Quantity.WarehouseId,
            Amount = entry.Quantity.Amount,
            Type = entry.Type,
            Timestamp = entry.Timestamp
        };
    }
}
