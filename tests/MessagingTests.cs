/*
 * Runs a publisher application and a subscriber application side by side over RabbitMQ and checks
 * that templates created or updated through the publisher service reach the subscriber's store.
 * Each application starts and stops its buses through IBusDepot: the subscriber starts first, and
 * the two stop in reverse order. Delivery is asynchronous, so reads on the subscriber are polled
 * through WaitForAsync until the expected name appears or the attempts run out. The subscriber
 * module chooses its consumer pair from the Subscriber setting.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MassTransit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Xunit;
using ZENVELIX.Common.Placeholders.Company;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompanyPlaceholderPublisher;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Shared;

namespace CompanyPlaceholderLib.Tests;

[DependsOn(typeof(CompanyPlaceholderLibHostModule))]
public class PublisherTestModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // The broker host is read from configuration, the same key the subscriber module reads, so
        // both applications reach the same broker.
        context.RegisterCompanyPlaceholderPublisherBus(context.Services.GetConfiguration()["RabbitMq:Host"]);
    }
}

/// <summary>
/// A subscriber service: the consumer pair named by the setting Subscriber, and a local in-memory
/// bus whose CompanyPlaceholderSubscribedEvent messages are collected.
/// </summary>
[DependsOn(typeof(CompanyPlaceholderLibHostModule))]
public class SubscriberTestModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var configuration = context.Services.GetConfiguration();
        var subscriber = configuration["Subscriber"];
        // Queue names come from the subscriber name: LeaveSvc listens on tests-LeaveSvc-create and
        // tests-LeaveSvc-update, and a missing name, turned into default by StartWithBusesAsync,
        // gives tests-default-create and tests-default-update.
        var (host, create, update) = (configuration["RabbitMq:Host"], $"tests-{subscriber}-create", $"tests-{subscriber}-update");
        // Any name other than the two service names falls through to the generic consumer pair.
        if (subscriber == "LeaveSvc")
            context.RegisterLeaveSvcCompanyPlaceholderConsumerBus(host, create, update);
        else if (subscriber == "CompBenefitsSvc")
            context.RegisterCompBenefitsSvcCompanyPlaceholderConsumerBus(host, create, update);
        else
            context.RegisterCompanyPlaceholderConsumerBus(host, create, update);

        // The same queue instance is registered as a singleton and captured by the handler, so
        // SubscribedAsync resolves exactly the queue the handler fills. It is a concurrent queue
        // because the handler runs on bus threads while the test reads it.
        var subscribed = new ConcurrentQueue<CompanyPlaceholderSubscribedEvent>();
        context.Services.AddSingleton(subscribed);
        context.Services.AddMassTransit(x => x.UsingInMemory((_, cfg) =>
            cfg.ReceiveEndpoint("subscribed", e => e.Handler<CompanyPlaceholderSubscribedEvent>(c =>
            {
                subscribed.Enqueue(c.Message);
                return Task.CompletedTask;
            }))));
    }
}

public class MessagingTests
{
    private static async Task<IAbpApplicationWithInternalServiceProvider> StartWithBusesAsync<TModule>(string subscriber = null)
        where TModule : IAbpModule
    {
        // Null becomes default, so the Subscriber setting always has a value.
        var application = await TestApplication.StartAsync<TModule>(new Dictionary<string, string> { ["Subscriber"] = subscriber ?? "default" });
        // The buses are started explicitly through IBusDepot, and the token cancels that start
        // after 60 seconds.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        await application.ServiceProvider.GetRequiredService<IBusDepot>().Start(timeout.Token);
        return application;
    }

    private static async Task StopAsync(IAbpApplicationWithInternalServiceProvider application)
    {
        // The buses are stopped before the application shuts down.
        await application.ServiceProvider.GetRequiredService<IBusDepot>().Stop(CancellationToken.None);
        await application.ShutdownAsync();
    }

    private static async Task<T> WaitForAsync<T>(Func<Task<T>> read, Func<T, bool> done)
    {
        // Reads at most 101 times, with a 200 ms pause after each read that fails, about 20
        // seconds in all. It returns the last value even if done never held, so the caller's
        // assert is what fails.
        for (var attempt = 0; ; attempt++)
        {
            var value = await read();
            if (done(value) || attempt == 100)
                return value;
            await Task.Delay(200);
        }
    }

    private static Task<CompanyPlaceholderDto> StoredAsync(IAbpApplicationWithInternalServiceProvider application, CompanyPlaceholderDto template, string name) =>
        WaitForAsync(() => application.ServiceProvider.GetRequiredService<ICompanyPlaceholderAppService>().GetCompanyPlaceholderAsync(template.Id),
            stored => stored?.CompanyName["en"].Name == name);

    private static Task<bool> SubscribedAsync(IAbpApplicationWithInternalServiceProvider application, CompanyPlaceholderDto template) =>
        WaitForAsync(() => Task.FromResult(application.ServiceProvider.GetRequiredService<ConcurrentQueue<CompanyPlaceholderSubscribedEvent>>()
            .Any(e => e.CompanyPlaceholder.Id == template.Id)), seen => seen);

    /// <summary>
    /// Starts the subscriber first (a fanout exchange drops what no queue is bound to), then the
    /// publisher, and stops both after the test.
    /// </summary>
    private static async Task RunAsync(string service, Func<IAbpApplicationWithInternalServiceProvider, IAbpApplicationWithInternalServiceProvider, Task> test)
    {
        var subscriber = await StartWithBusesAsync<SubscriberTestModule>(service);
        var publisher = await StartWithBusesAsync<PublisherTestModule>();
        try
        {
            await test(subscriber, publisher);
        }
        finally
        {
            // Stops in the reverse order of start, publisher first.
            await StopAsync(publisher);
            await StopAsync(subscriber);
        }
    }

    private static ICompanyPlaceholderPublisherAppService PublisherService(IAbpApplicationWithInternalServiceProvider publisher) =>
        publisher.ServiceProvider.GetRequiredService<ICompanyPlaceholderPublisherAppService>();

    [Fact]
    public Task Create_and_publish_reaches_the_default_subscriber() => RunAsync(null, async (subscriber, publisher) =>
    {
        var template = Samples.Template();
        await PublisherService(publisher).CreateCompanyPlaceholderAndPublish(template);

        // The publisher's own copy is checked without waiting, because it must already be stored
        // when the call returns, unlike the subscriber's copy.
        Assert.NotNull(await publisher.ServiceProvider.GetRequiredService<ICompanyPlaceholderAppService>().GetCompanyPlaceholderAsync(template.Id));
        var stored = await StoredAsync(subscriber, template, "Acme");
        // If the read never succeeded, the count is null and the comparison with 2 fails.
        Assert.Equal(2, stored?.Departments.Count);
        Assert.True(await SubscribedAsync(subscriber, template));
    });

    [Fact]
    public Task Update_and_publish_updates_publisher_and_subscriber() => RunAsync(null, async (subscriber, publisher) =>
    {
        var template = Samples.Template();
        await PublisherService(publisher).CreateCompanyPlaceholderAndPublish(template);
        // Waiting for the create to arrive first keeps the update, which travels to a separate
        // endpoint, from being consumed before the template exists.
        Assert.NotNull(await StoredAsync(subscriber, template, "Acme"));

        template.CompanyName = Samples.Names("Acme Updated");
        await PublisherService(publisher).UpdateCompanyPlaceholderAndPublish(template);

        // The update must change the publisher's own copy as well as the subscriber's.
        Assert.NotNull(await StoredAsync(publisher, template, "Acme Updated"));
        Assert.NotNull(await StoredAsync(subscriber, template, "Acme Updated"));
    });

    /// <summary>
    /// Runs once for each service-specific consumer pair that SubscriberTestModule can register.
    /// </summary>
    [Theory]
    [InlineData("LeaveSvc")]
    [InlineData("CompBenefitsSvc")]
    public Task Service_consumer_pairs_store_creates_and_updates(string service) => RunAsync(service, async (subscriber, publisher) =>
    {
        var template = Samples.Template();
        await PublisherService(publisher).CreateCompanyPlaceholderAndPublish(template);
        Assert.NotNull(await StoredAsync(subscriber, template, "Acme"));
        Assert.True(await SubscribedAsync(subscriber, template));

        template.CompanyName = Samples.Names("Acme Updated");
        await PublisherService(publisher).UpdateCompanyPlaceholderAndPublish(template);
        Assert.NotNull(await StoredAsync(subscriber, template, "Acme Updated"));
    });
}
