/*
 * Handles update-company messages on the endpoint set up by RegisterCompanyPlaceholderConsumerBus.
 * It passes the carried DTO to the placeholder app service's CreateAsync, then publishes the same
 * CompanyPlaceholderSubscribedEvent as the create consumer. Listeners therefore see one event type
 * for both creates and updates.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using MassTransit;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.AppService;

namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers;

public class UpdateCompanyPlaceholderConsumer : BaseCompanyPlaceholderAppService,
    IConsumer<IUpdateCompanyPlaceholderEto>
{

    /// <summary>
    /// The default IBus, used only for the follow-up event and separate from the bus that delivers
    /// this message.
    /// </summary>
    private readonly IBus _localBus;
    private readonly ICompanyPlaceholderAppService _placeholderAppSvc;

    public UpdateCompanyPlaceholderConsumer(
        IBus localBus
        , ICompanyPlaceholderAppService placeholderAppSvc)
    {
        _localBus = localBus;
        _placeholderAppSvc = placeholderAppSvc;
    }



    public async Task Consume(ConsumeContext<IUpdateCompanyPlaceholderEto> context)
    {

        var Dto = context.Message.companyPlaceholderDto;


        await _placeholderAppSvc.CreateAsync(Dto);

        // Published after CreateAsync completes; a thrown exception skips it.
        await _localBus.Publish<CompanyPlaceholderSubscribedEvent>(new
            CompanyPlaceholderSubscribedEvent
        {
            CompanyPlaceholder = Dto
        });
    


    }


}
