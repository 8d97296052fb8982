/*
 * Converts between a stored transaction row and the domain ITransaction model. FromModel copies
 * only the header fields and leaves entries out; EntryEntity.FromModel maps those with this
 * transaction's id. ToModel builds the transaction from the header first, then appends each given
 * entry row. Serial is not set or read by either direction.
 */
using Morabaa.X.Common.Core.Entities;
using ProjectGimli.Abstractions.Bookkeeping.Models;
using ProjectGimli.Impl.Accessories.Builders;
using ProjectGimli.Impl.Bookkeeping.Builders;

namespace ProjectGimli.XAdapter.Bookkeeping.Entities;

public class TransactionEntity : GuidEntity
{
    /// <summary>
    ///     The serial number of the transaction
    /// </summary>
    public long Serial { get; set; }

    /// <summary>
    ///     The note of the transaction
    /// </summary>
    public string? Note { get; set; }

    /// <summary>
    ///     The collection's owner identification labeling
    /// </summary>
    public Guid BusinessId { get; set; }

    /// <summary>
    ///     Time of the transaction
    /// </summary>
    public DateTimeOffset Timestamp { get; set; }

    /// <summary>
    /// Serial keeps its default value here because the model does not supply it.
    /// </summary>
    public static TransactionEntity FromModel(ITransaction transaction)
    {
        return new TransactionEntity
        {
            Id = transaction.Id,
            CreatedAt = transaction.CreatedAt,
            Note = transaction.Note,
            Timestamp = transaction.Timestamp,
            BusinessId = transaction.BusinessId
        };
    }

    /// <summary>
    /// Entries are appended as given, in enumeration order, with no check of their TransactionId;
    /// an empty sequence yields a transaction with no entries.
    /// </summary>
    public virtual ITransaction ToModel(IEnumerable<EntryEntity> entries)
    {
        // A null Note becomes an empty string, so a round trip turns null into "".
        var transaction = new TransactionBuilder()
            .WithId(Id)
            .WithBusinessId(BusinessId)
            .WithCreatedAt(CreatedAt)
            .WithTimestamp(Timestamp)
            .WithNote(Note ?? "")
            .Build();
        foreach (var entry in entries)
        {
            // Builds the same fields as EntryEntity.ToModel, so keep the two mappings in step.
            transaction.Append(
                new EntryBuilder()
                    .WithId(entry.Id)
                    .WithBusinessId(entry.BusinessId)
                    .WithCreatedAt(entry.CreatedAt)
                    .WithQuantity(new ItemQuantityBuilder()
                        .WithAmount(entry.Amount)
                        .WithPrincipleId(entry.PrincipleId)
                        .WithWarehouseId(entry.WarehouseId)
                        .Build())
                    .WithType(entry.Type)
                    .WithTimestamp(entry.Timestamp)
                    .Build()
            );
        }

        return transaction;
    }
}
