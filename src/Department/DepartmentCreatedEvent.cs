/*
 * Message contract for a newly created department, sent through MassTransit under a fixed entity
 * name.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.Department;

[EntityName("department.created.v1")]
public class DepartmentCreatedEvent
{
    public Guid DepartmentId { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    public string? Email { get; set; }
}
