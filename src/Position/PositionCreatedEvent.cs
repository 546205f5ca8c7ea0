/*
 * Message contract for a newly created position.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.Position;

[EntityName("position.created.v1")]
public class PositionCreatedEvent
{
    public Guid PositionId { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Both lists start empty rather than null when left unassigned.
    /// </summary>
    public List<Guid> DepartmentIds { get; set; } = [];
    public List<Guid> RoleIds { get; set; } = [];
}
