using MassTransit;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using ZENVELIX.Common.Placeholders.Company;
using ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Shared;
using ZENVELIX.Common.Placeholders.Company.HttpApi;

namespace Example;

/// <summary>
/// The subscriber service: the consumer pair named by RabbitMq:Subscriber (default, LeaveSvc or
/// CompBenefitsSvc), the HTTP API, and the service's own local bus.
/// </summary>
[DependsOn(typeof(CompanyPlaceholderLibHostModule), typeof(CompanyPlaceholderLibHttpApiModule))]
public class ExampleSubscriberModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // The controller is found wherever the service starts from, not only as the entry assembly.
        PreConfigure<IMvcBuilder>(mvcBuilder => mvcBuilder.AddApplicationPartIfNotExists(typeof(ExampleSubscriberModule).Assembly));
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var rabbitMq = context.Services.GetConfiguration().GetSection("RabbitMq");
        var (host, create, update) = (rabbitMq["Host"], rabbitMq["CreateEndpoint"], rabbitMq["UpdateEndpoint"]);
        switch (rabbitMq["Subscriber"])
        {
            case "LeaveSvc":
                context.RegisterLeaveSvcCompanyPlaceholderConsumerBus(host, create, update);
                break;
            case "CompBenefitsSvc":
                context.RegisterCompBenefitsSvcCompanyPlaceholderConsumerBus(host, create, update);
                break;
            default:
                context.RegisterCompanyPlaceholderConsumerBus(host, create, update);
                break;
        }

        context.Services.AddMassTransit(x => x.UsingInMemory());
    }
}

/// <summary>
/// The publisher role: the publisher bus instead of the consumers.
/// </summary>
[DependsOn(typeof(CompanyPlaceholderLibHostModule))]
public class ExamplePublisherModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.RegisterCompanyPlaceholderPublisherBus(context.Services.GetConfiguration()["RabbitMq:Host"]);
    }
}
