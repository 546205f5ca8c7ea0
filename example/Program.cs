/*
 * Publishes a sample user-created event and a birthday event on an in-memory MassTransit bus. One
 * receive endpoint handles both and prints each on arrival. Each handler completes its own
 * completion source, and the program exits once both are done or ten seconds pass.
 */
using Galvinor.Account.Contracts.User;
using MassTransit;

// RunContinuationsAsynchronously keeps the code awaiting these sources from running inline on the
// bus thread inside SetResult.
var userCreated = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
var birthday = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

var bus = Bus.Factory.CreateUsingInMemory(cfg => cfg.ReceiveEndpoint("account-example", e =>
{
    e.Handler<UserCreatedEventV2>(context =>
    {
        var user = context.Message;
        var assignments = string.Join(", ", user.Assignments.Select(a => $"department {a.DepartmentId} as position {a.PositionId}"));
        // TemplateId is not set in the publish below, so this prints "none".
        Console.WriteLine($"{context.DestinationAddress}: user {user.UserId} {user.Name} {user.LastName} {user.Surname}, {user.Email}, " +
            $"mobile {user.MobileNumber}, born {user.DateOfBirthday:yyyy-MM-dd}, template {user.TemplateId?.ToString() ?? "none"}, assignments: {assignments}");
        userCreated.SetResult();
        return Task.CompletedTask;
    });
    e.Handler<UsersBirthdayEvent>(context =>
    {
        Console.WriteLine($"{context.DestinationAddress}: birthdays on {context.Message.Date:yyyy-MM-dd}: {string.Join(", ", context.Message.UserIds)}");
        birthday.SetResult();
        return Task.CompletedTask;
    });
}));

await bus.StartAsync();
try
{
    var userId = Guid.NewGuid();
    await bus.Publish(new UserCreatedEventV2
    {
        UserId = userId,
        Name = "Erik",
        Surname = "Holm",
        LastName = "Johan",
        Email = "erik.holm@example.com",
        MobileNumber = "+46 70 555 01 02",
        DateOfBirthday = new DateOnly(1985, 12, 13),
        Assignments = [new UserCreatedAssignments { DepartmentId = Guid.NewGuid(), PositionId = Guid.NewGuid() }],
    });
    await bus.Publish(new UsersBirthdayEvent { Date = new DateOnly(2026, 12, 13), UserIds = [userId] });
    // Throws TimeoutException if either handler has not run within ten seconds; the finally block
    // still stops the bus.
    await Task.WhenAll(userCreated.Task, birthday.Task).WaitAsync(TimeSpan.FromSeconds(10));
}
finally
{
    await bus.StopAsync();
}
