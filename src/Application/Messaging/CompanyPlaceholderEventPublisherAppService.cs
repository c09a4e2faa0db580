/*
 * Publishes company placeholder create and update events over the separate MassTransit bus
 * registered as ICompanyPlaceholderRMQBus. Each method copies only the DTO from the incoming event
 * into an anonymous object, which MassTransit sends as the message interface. The exchange it
 * reaches is the entity name set in BusRegistrationExtensions.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Shared;
using MassTransit;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.AppService;

namespace ZENVELIX.Common.Placeholders.Company.Application.Messaging;

public class CompanyPlaceholderEventPublisherAppService : BaseCompanyPlaceholderAppService,
    ICompanyPlaceholderEventPublisherAppService
{

    private readonly ICompanyPlaceholderRMQBus _busControl;

    public CompanyPlaceholderEventPublisherAppService(ICompanyPlaceholderRMQBus busControl)
    {
        _busControl = busControl;
    }


    public async  Task PublishCreatedCompanyPlh(CreateCompanyPlaceholderEto createCompanyPlaceholderEto)
    {
        // MassTransit fills the interface message from the anonymous object by property name, so
        // this property must keep the companyPlaceholderDto name or the DTO arrives unset.
        await _busControl.Publish<ICreateCompanyPlaceholderEto>(
            new
            {
                companyPlaceholderDto = createCompanyPlaceholderEto.companyPlaceholderDto
            });
    }

    public async Task PublishUpdatedCompanyPlh(UpdateCompanyPlaceholderEto updateCompanyPlaceholderEto)
    {
        await _busControl.Publish<IUpdateCompanyPlaceholderEto>(
            new
            {
                companyPlaceholderDto = updateCompanyPlaceholderEto.companyPlaceholderDto
            });

    }

}
