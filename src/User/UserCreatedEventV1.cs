/*
 * Immutable record contract for a new user, published under a versioned MassTransit entity name.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.User;

[EntityName("user.created.v1")]
public record UserCreatedEventV1
{
    public Guid UserId { get; init; }
    public string Name { get; init; }
    public string Surname { get; init; }
    public string LastName { get; init; }
    /// <summary>
    /// These lists have no initializer, so they stay null when unset.
    /// </summary>
    public List<Guid> PositionIds { get; init; }
    public List<Guid> DepartmentIds { get; init; }
    public string Email { get; init; }
    public string MobileNumber { get; init; }
    public string HomeNumber { get; init; }
    public DateOnly DateOfBirthday { get; init; }
}
