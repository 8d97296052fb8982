/*
 * Stock movement entity with a timestamp, a set of entries and a nullable DeletedAt.
 */
namespace ProjectGimli.Inventory.Bookkeeping.Entities;

public class StockMovement
{
    public StockMovementId Id { get; set; }

    public Guid BusinessId { get; set; }

    public DateTimeOffset Timestamp { get; set; }

    public DateTimeOffset? DeletedAt { get; set; }

    /// <summary>
    /// StockMovementEntry does not override equality, so the HashSet drops only a re-added
    /// instance. Two distinct objects with the same Id both stay.
    /// </summary>
    public HashSet<StockMovementEntry> Entries { get; set; } = [];

    public void Append(StockMovementEntry entry) => Entries.Add(entry);

    /// <summary>
    /// Each call overwrites DeletedAt with the current UTC time.
    /// </summary>
    public void Delete() => DeletedAt = DateTimeOffset.UtcNow;
}
