/*
 * Defines version two of the user-created MassTransit message, published under the entity name
 * "user.created.v2". It carries the profile fields, the initial department–position assignments
 * and an optional TemplateId, and the compiler requires every member marked required.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.User;

[EntityName("user.created.v2")]
public record UserCreatedEventV2
{
    public required Guid UserId { get; init; }
    public required string Name { get; init; }
    public required string Surname { get; init; }
    public string? LastName { get; init; }
    public required string Email { get; init; }
    public string? MobileNumber { get; init; }
    public string? HomeNumber { get; init; }
    /// <summary>
    /// DateOnly holds only the calendar date, with no time or offset.
    /// </summary>
    public required DateOnly DateOfBirthday { get; init; }
    /// <summary>
    /// Empty by default, like the assignment events, so an absent list never reads as null.
    /// </summary>
    public IReadOnlyCollection<UserCreatedAssignments> Assignments { get; init; } = Array.Empty<UserCreatedAssignments>();
    public Guid? TemplateId { get; init; }
}

public record UserCreatedAssignments
{
    public required Guid DepartmentId { get; init; }
    public required Guid PositionId { get; init; }
}
