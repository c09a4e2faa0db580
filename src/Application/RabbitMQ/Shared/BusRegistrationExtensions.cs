/*
 * Wires company placeholder messaging onto a dedicated MassTransit bus, ICompanyPlaceholderRMQBus,
 * over RabbitMQ. The publisher registration names the create and update exchanges and makes them
 * durable fanouts. Each consumer registration goes through CommonConfigurator with the same two
 * entity names, so its queues bind to those exchanges. The three consumer variants differ only in
 * which consumer pair they attach to the caller's endpoint names.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers;
using ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers.CompBenefitsSvc;
using ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers.LeaveSvc;
using MassTransit;
using RabbitMQ.Client;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Shared;

public static class BusRegistrationExtensions
{
    /// <summary>
    /// This host is never used here; every registration method takes the host as a parameter
    /// instead.
    /// </summary>
    private const string RabbitMqHost = "rabbitmq://10.1.0.4:5672";
    /// <summary>
    /// Both the publisher and the consumer registrations use these exchange names, so queues bound
    /// by one side receive what the other side publishes.
    /// </summary>
    private const string CreateEntityName = "CreateCompanyPlaceholder";
    private const string UpdateEntityName = "UpdateCompanyPlaceholder";

    /// <summary>
    /// Sets up a publish-only bus with no consumers or receive endpoints, so a service registered
    /// only this way never reads these queues.
    /// </summary>
    public static void RegisterCompanyPlaceholderPublisherBus(this ServiceConfigurationContext context, string rabbitMqHost)
    {
        Check.NotNull(context, nameof(context));
        context.Services.AddMassTransit<ICompanyPlaceholderRMQBus>(x =>
        {
            x.UsingRabbitMq((t, cfg) =>
            {
                cfg.Host(rabbitMqHost);


                // Fixing the entity name keeps the exchange name independent of the message type's
                // namespace, which MassTransit would otherwise build into it.
                cfg.Message<ICreateCompanyPlaceholderEto>(m => { m.SetEntityName(CreateEntityName); });
                cfg.Message<IUpdateCompanyPlaceholderEto>(m => { m.SetEntityName(UpdateEntityName); });

                cfg.Publish<ICreateCompanyPlaceholderEto>( y =>
                {
                    // Fanout gives each bound queue its own copy of every message. Durable and
                    // non-auto-delete keep the exchange across broker restarts and while no queue
                    // is bound.
                    y.ExchangeType = ExchangeType.Fanout;
                    y.AutoDelete = false;
                    y.Durable = true;
                });
                cfg.Publish<IUpdateCompanyPlaceholderEto>( y =>
                {
                    y.ExchangeType = ExchangeType.Fanout;
                    y.AutoDelete = false;
                    y.Durable = true;
                });
            });
        });
    }


    //endpoint which to consume
    public static void RegisterCompanyPlaceholderConsumerBus(this ServiceConfigurationContext context, 
        string rabbitMqHost,string createServiceEndpoint, string updateServiceEndpoint)
    {
        Check.NotNull(context, nameof(context));
        // The endpoint names become queue names. Services that reuse the same names share one
        // queue and split its messages instead of each getting a copy.
        context.CommonConfigurator<CreateCompanyPlaceholderConsumer, UpdateCompanyPlaceholderConsumer>
            (rabbitMqHost, CreateEntityName, UpdateEntityName, createServiceEndpoint, updateServiceEndpoint);
    }

    public static void RegisterLeaveSvcCompanyPlaceholderConsumerBus(this ServiceConfigurationContext context,
        string rabbitMqHost, string createServiceEndpoint, string updateServiceEndpoint)
    {
        Check.NotNull(context, nameof(context));
        context.CommonConfigurator<LeaveSvcCreateCompanyPlaceholderConsumer, LeaveSvcUpdateCompanyPlaceholderConsumer>
            (rabbitMqHost, CreateEntityName, UpdateEntityName, createServiceEndpoint, updateServiceEndpoint);
    }

    public static void RegisterCompBenefitsSvcCompanyPlaceholderConsumerBus(this ServiceConfigurationContext context,
        string rabbitMqHost, string createServiceEndpoint, string updateServiceEndpoint)
    {
        Check.NotNull(context, nameof(context));
        context.CommonConfigurator<CompBenefitsSvcCreateCompanyPlaceholderConsumer, CompBenefitsSvcUpdateCompanyPlaceholderConsumer>
            (rabbitMqHost, CreateEntityName, UpdateEntityName, createServiceEndpoint, updateServiceEndpoint);
    }

    /// <summary>
    /// Registers both consumer types in the container, then creates one durable receive endpoint
    /// per message type, bound through the entity names set just above it.
    /// </summary>
    private static void CommonConfigurator<TCreateConsumer, TUpdateConsumer>(this ServiceConfigurationContext context, string rabbitMqHost,
        string createEntityName, string updateEntityName, string createEndpoint,  string updateEndpoint)
        where TCreateConsumer : class, IConsumer<ICreateCompanyPlaceholderEto>
        where TUpdateConsumer : class, IConsumer<IUpdateCompanyPlaceholderEto>
    {
        context.Services.AddMassTransit<ICompanyPlaceholderRMQBus>(x =>
        {
            x.AddConsumer<TCreateConsumer>();
            x.AddConsumer<TUpdateConsumer>();

            // Inside this lambda, context is MassTransit's registration context rather than the
            // ABP one, and it resolves services from the built container.
            x.UsingRabbitMq((context, busCfg) =>
            {
                busCfg.Host(rabbitMqHost);

                busCfg.Message<ICreateCompanyPlaceholderEto>(m => { m.SetEntityName(createEntityName); });
                busCfg.Message<IUpdateCompanyPlaceholderEto>(m => { m.SetEntityName(updateEntityName); });

                busCfg.ReceiveEndpoint(createEndpoint, ep =>
                {
                    ep.Durable = true;
                    // Lazy makes RabbitMQ keep this queue's messages on disk rather than in
                    // memory.
                    ep.Lazy = true;
                    // A single consumer is resolved when the bus is built, and Instance routes
                    // every message on this queue to that object. Its injected app service
                    // therefore lives as long as the bus.
                    var consumer = context.GetService<TCreateConsumer>();
                    ep.Instance(consumer);
                });

                busCfg.ReceiveEndpoint(updateEndpoint, ep =>
                {
                    ep.Durable = true;
                    ep.Lazy = true;
                    var consumer = context.GetService<TUpdateConsumer>();
                    ep.Instance(consumer);
                });


            });
        });

    }





    private class TypeNameEntityNameFormatter : IEntityNameFormatter
    {
        public string FormatEntityName<T>() => typeof(T).Name;
    }
}
