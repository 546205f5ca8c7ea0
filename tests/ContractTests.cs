/*
 * Checks that each account contract survives a publish through an in-memory MassTransit bus
 * unchanged and lands on the expected exchange. PublishAndReceive starts a fresh bus for each call
 * with a single handler for the message type. It publishes, waits for the first delivery, checks
 * the destination address and stops the bus. ArrivesWhole then compares the received copy with the
 * sent message field by field. The last test checks the defaults for fields left unset.
 */
using Galvinor.Account.Contracts.Department;
using Galvinor.Account.Contracts.Position;
using Galvinor.Account.Contracts.User;
using MassTransit;
using Xunit;

namespace Galvinor.Account.Contracts.Tests;

public class ContractTests
{
    /// <summary>
    /// Returns the consumer's deserialized copy of the message, not the sent instance, so callers
    /// can compare the two. A new bus per call means no endpoint state carries over between tests.
    /// </summary>
    static async Task<T> PublishAndReceive<T>(T message, string exchange) where T : class
    {
        var received = new TaskCompletionSource<ConsumeContext<T>>(TaskCreationOptions.RunContinuationsAsynchronously);
        var bus = Bus.Factory.CreateUsingInMemory(cfg => cfg.ReceiveEndpoint("contract-tests", e =>
            e.Handler<T>(context =>
            {
                // TrySetResult ignores any later delivery instead of throwing inside the handler.
                received.TrySetResult(context);
                return Task.CompletedTask;
            })));
        await bus.StartAsync();
        try
        {
            await bus.Publish(message);
            var context = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(new Uri($"loopback://localhost/{exchange}"), context.DestinationAddress);
            return context.Message;
        }
        finally
        {
            await bus.StopAsync();
        }
    }

    /// <summary>
    /// With strict: true, Assert.Equivalent also fails if the received object has members the
    /// expected one lacks. So any field dropped, renamed or changed in transit fails the test.
    /// </summary>
    static async Task ArrivesWhole<T>(T message, string exchange) where T : class =>
        Assert.Equivalent(message, await PublishAndReceive(message, exchange), strict: true);

    static readonly Guid Id1 = Guid.NewGuid(), Id2 = Guid.NewGuid(), Id3 = Guid.NewGuid();
    static readonly DateOnly Birthday = new(1990, 4, 17);

    [Fact]
    public Task DepartmentCreatedEvent_arrives_whole() => ArrivesWhole(new DepartmentCreatedEvent
    {
        DepartmentId = Id1, Name = "Finance", ShortName = "FIN", Email = "finance@example.com",
    }, "department.created.v1");

    /// <summary>
    /// Only some fields are set, so strict equivalence also requires the unset ones to come back in
    /// their default state.
    /// </summary>
    [Fact]
    public Task DepartmentUpdatedEvent_arrives_whole_as_a_partial_update() => ArrivesWhole(new DepartmentUpdatedEvent
    {
        DepartmentId = Id1, Name = "Finance and Tax", PositionIds = [Id2, Id3],
    }, "department.updated.v1");

    [Fact]
    public Task PositionCreatedEvent_arrives_whole() => ArrivesWhole(new PositionCreatedEvent
    {
        PositionId = Id2, Name = "Accountant", DepartmentIds = [Id1], RoleIds = [Id3],
    }, "position.created.v1");

    [Fact]
    public Task PositionUpdatedEvent_arrives_whole() => ArrivesWhole(new PositionUpdatedEvent
    {
        PositionId = Id2, Name = "Senior accountant", DepartmentIds = [Id1, Id3], RoleIds = [],
    }, "position.updated.v1");

    [Fact]
    public Task UserCreatedEventV1_arrives_whole() => ArrivesWhole(new UserCreatedEventV1
    {
        UserId = Id1, Name = "Anna", Surname = "Berg", LastName = "Maria", PositionIds = [Id2], DepartmentIds = [Id3],
        Email = "anna@example.com", MobileNumber = "+46 70 123 45 67", HomeNumber = "+46 8 123 45", DateOfBirthday = Birthday,
    }, "user.created.v1");

    [Fact]
    public Task UserCreatedEventV2_arrives_whole() => ArrivesWhole(new UserCreatedEventV2
    {
        UserId = Id1, Name = "Anna", Surname = "Berg", LastName = "Maria", Email = "anna@example.com",
        MobileNumber = "+46 70 123 45 67", HomeNumber = "+46 8 123 45", DateOfBirthday = Birthday,
        Assignments = [new UserCreatedAssignments { DepartmentId = Id2, PositionId = Id3 }], TemplateId = Id2,
    }, "user.created.v2");

    /// <summary>
    /// The expected destination here is the URN built from the message type's namespace and name,
    /// not a dotted exchange name.
    /// </summary>
    [Fact]
    public Task UserUpdated_arrives_whole_on_the_exchange_named_from_its_type() => ArrivesWhole(new UserUpdated
    {
        UserId = Id1, Name = "Anna", Surname = "Lind", Email = "anna.lind@example.com", MobileNumber = "+46 70 765 43 21",
        DateOfBirthday = Birthday,
    }, "urn:message:Galvinor.Account.Contracts.User:UserUpdated");

    [Fact]
    public Task UserAssignmentsAddedEvent_arrives_whole() => ArrivesWhole(new UserAssignmentsAddedEvent
    {
        UserId = Id1, Assignments = [new AddedAssignment { DepartmentId = Id2, PositionId = Id3 }],
    }, "user.assignments.added.v1");

    [Fact]
    public Task UserAssignmentsRemovedEvent_arrives_whole() => ArrivesWhole(new UserAssignmentsRemovedEvent
    {
        UserId = Id1, Assignments = [new RemovedAssignment { DepartmentId = Id3, PositionId = Id2 }],
    }, "user.assignments.removed.v1");

    /// <summary>
    /// 9,007,199,254,740,993 is 2^53 + 1, which a double cannot hold exactly. If MaxId passed
    /// through a double it would come back as 2^53 and fail the equivalence check.
    /// </summary>
    [Fact]
    public Task UserMaxIdUpdated_arrives_whole() => ArrivesWhole(new UserMaxIdUpdated
    {
        UserId = Id1, MaxId = 9_007_199_254_740_993,
    }, "user.maxid.updated.v1");

    [Fact]
    public Task UsersBirthdayEvent_arrives_whole() => ArrivesWhole(new UsersBirthdayEvent
    {
        Date = Birthday, UserIds = [Id1, Id2],
    }, "user.birthday.v1");

    /// <summary>
    /// Checks the received messages, not the sender side. Unset collections must arrive empty
    /// rather than null, and an unset nullable TemplateId must arrive null.
    /// </summary>
    [Fact]
    public async Task Unset_collections_arrive_empty_and_an_unset_TemplateId_arrives_null()
    {
        var position = await PublishAndReceive(new PositionCreatedEvent { PositionId = Id2, Name = "Clerk" }, "position.created.v1");
        Assert.Empty(position.DepartmentIds);
        Assert.Empty(position.RoleIds);

        var user = await PublishAndReceive(new UserCreatedEventV2
        {
            UserId = Id1, Name = "Anna", Surname = "Berg", Email = "anna@example.com", DateOfBirthday = Birthday,
        }, "user.created.v2");
        Assert.Empty(user.Assignments);
        Assert.Null(user.TemplateId);

        Assert.Empty((await PublishAndReceive(new UserAssignmentsAddedEvent { UserId = Id1 }, "user.assignments.added.v1")).Assignments);
        Assert.Empty((await PublishAndReceive(new UserAssignmentsRemovedEvent { UserId = Id1 }, "user.assignments.removed.v1")).Assignments);
        Assert.Empty((await PublishAndReceive(new UsersBirthdayEvent { Date = Birthday }, "user.birthday.v1")).UserIds);
    }
}
