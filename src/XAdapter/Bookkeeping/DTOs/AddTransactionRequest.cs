using ProjectGimli.Abstractions.Bookkeeping.DTOs;
using ProjectGimli.Abstractions.Bookkeeping.Models;

namespace ProjectGimli.XAdapter.Bookkeeping.DTOs;

public class AddTransactionRequest : IAddTransactionRequest<AddEntryRequest>
{
    /// <summary>
    ///     To identify the reason of the transaction
    /// </summary>
    public string? Note { get; set; }

    /// <summary>
    ///     The owner's identifier for the collection
    /// </summary>
    public Guid BusinessId { get; set; }

    /// <summary>
    ///     To identify the time of the transaction
    /// </summary>
    public DateTimeOffset? Timestamp { get; set; }

    /// <summary>
    ///     The entries of the transaction
    /// </summary>
    public AddEntryRequest[] Entries { get; set; } = Array.Empty<AddEntryRequest>();
}

public class AddEntryRequest : IAddEntryRequest
{
    /// <summary>
    ///     The type of the entry. If the type is set to OUT, a negative quantity versions of the item's countable unit
    ///     will be pushed to the warehouse.
    /// </summary>
    public IEntry.EntryType Type { get; set; }

    /// <summary>
    ///     The id of the principle to quantity to which the entry belongs
    /// </summary>
    public Guid PrincipleId { get; set; }

    /// <summary>
    ///     The id of the warehouse in which the entry defines quantity changes
    /// </summary>
    public Guid WarehouseId { get; set; }

    /// <summary>
    ///     The amount of the quantity to push in or pull out of the warehouse
    /// </summary>
    public decimal Amount { get; set; }
}
