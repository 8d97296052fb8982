/*
 * The service contract that AddGimli binds to StorablesJournal.
 */
namespace ProjectGimli.Inventory.Bookkeeping.Data;

public interface IStorablesJournal
{
}
