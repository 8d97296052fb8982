/*
 * The service contract that AddGimli binds to AddItemHandler.
 */
namespace ProjectGimli.Gateway.Items.AddItem;

public interface IAddItemHandler
{
}
