/*
 * Carries a package's optional id, its name, and an optional parent link with a quantity for an
 * upsert.
 */
using ProjectGimli.Abstractions.Items.DTOs.Requests;

namespace ProjectGimli.XAdapter.Items.DTOs.Requests;

public class UpsertPackageRequest : IUpsertPackageRequest
{
    public Guid? Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public decimal? QuantityInParent { get; set; }
    public Guid? ParentId { get; set; }
}
