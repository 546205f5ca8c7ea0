/*
 * Plain contract with a user's updated details; unlike the other contracts here, it sets no entity
 * name.
 */
namespace Galvinor.Account.Contracts.User;

public class UserUpdated
{
    public required Guid UserId { get; init; }
    public required string Name { get; init; }
    public required string Surname { get; init; }
    public string? LastName { get; init; }
    public required string Email { get; init; }
    public string? MobileNumber { get; init; }
    public string? HomeNumber { get; init; }
    public required DateOnly DateOfBirthday { get; init; }
}
