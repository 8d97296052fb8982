using ProjectGimli.Abstractions.Items.DTOs.Requests;

namespace ProjectGimli.XAdapter.Items.DTOs.Requests;

public class UpsertCountableItemRequest : IUpsertCountableItemRequest
{
    /// <summary>
    ///     The id of the unit to be updated, if available, otherwise a new one will be created
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    ///     The name of the unit
    /// </summary>
    public string Name { get; set; } = string.Empty;

    public string QuantityName { get; set; } = string.Empty;

    /// <summary>
    ///     The collection's owner identification labeling
    /// </summary>
    public Guid BusinessId { get; set; }
}
