/*
 * Message contract for department updates under its own entity name; all members except
 * DepartmentId are nullable.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.Department;

[EntityName("department.updated.v1")]
public class DepartmentUpdatedEvent
{
    public Guid DepartmentId { get; set; }
    public string? Name { get; set; }
    public string? ShortName { get; set; }
    public string? Email { get; set; }
    public List<Guid>? PositionIds { get; set; }
}
