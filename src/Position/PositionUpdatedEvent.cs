/*
 * Message contract for position updates.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.Position;

[EntityName("position.updated.v1")]
public class PositionUpdatedEvent
{
    public Guid PositionId { get; set; }
    public string? Name { get; set; }
    /// <summary>
    /// Every initializer must set both lists, while Name may stay null.
    /// </summary>
    public required List<Guid> DepartmentIds { get; set; }
    public required List<Guid> RoleIds { get; set; }
}
