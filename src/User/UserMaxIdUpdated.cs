/*
 * Immutable record contract carrying a user's new MaxId; both members must be set.
 */
using MassTransit;

namespace Galvinor.Account.Contracts.User;

[EntityName("user.maxid.updated.v1")]
public record UserMaxIdUpdated
{
    public required Guid UserId { get; init; } 
    public required long MaxId { get; init; } 
}
