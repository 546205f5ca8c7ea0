/*
 * Defines the MassTransit message contracts announcing that department–position assignments were
 * added to or removed from a user. Each event carries the user id and its changed pairs, and
 * EntityName fixes a versioned broker entity name.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.User;

[EntityName("user.assignments.added.v1")]
public record UserAssignmentsAddedEvent
{
    public required Guid UserId { get; init; }
    /// <summary>
    /// Defaults to an empty array, so an event built without Assignments carries an empty
    /// collection rather than null.
    /// </summary>
    public IReadOnlyCollection<AddedAssignment> Assignments { get; init; } = Array.Empty<AddedAssignment>();
}

public record AddedAssignment
{
    public required Guid DepartmentId { get; init; }
    public required Guid PositionId { get; init; }
}

[EntityName("user.assignments.removed.v1")]
public record UserAssignmentsRemovedEvent
{
    public required Guid UserId { get; init; }
    public IReadOnlyCollection<RemovedAssignment> Assignments { get; init; } = Array.Empty<RemovedAssignment>();
}

public record RemovedAssignment
{
    public required Guid DepartmentId { get; init; }
    public required Guid PositionId { get; init; }
}
