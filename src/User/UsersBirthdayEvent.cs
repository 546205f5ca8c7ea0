/*
 * Record contract pairing one date with a set of user identifiers.
 */
using System.Collections.Generic;
using MassTransit;

namespace Galvinor.Account.Contracts.User;

[EntityName("user.birthday.v1")]
public record UsersBirthdayEvent
{
    public required DateOnly Date { get; init; }
    /// <summary>
    /// Empty, not null, when left unset.
    /// </summary>
    public IReadOnlyCollection<Guid> UserIds { get; init; } = Array.Empty<Guid>();
}
