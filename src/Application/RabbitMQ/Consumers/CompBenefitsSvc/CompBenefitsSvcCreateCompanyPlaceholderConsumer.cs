/*
 * Handles create-company messages on the CompBenefitsSvc queue. It stores the carried DTO through
 * the placeholder app service, then announces it as a CompanyPlaceholderSubscribedEvent carrying
 * the same DTO.
 */
using MassTransit;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;



namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers.CompBenefitsSvc;

public class CompBenefitsSvcCreateCompanyPlaceholderConsumer :
    IConsumer<ICreateCompanyPlaceholderEto>
{

    /// <summary>
    /// This is the default IBus, not the ICompanyPlaceholderRMQBus the consumer is registered on,
    /// so the follow-up event goes wherever that bus is configured.
    /// </summary>
    private readonly IBus _localBus;
    private readonly ICompanyPlaceholderAppService _placeholderAppSvc;

    public CompBenefitsSvcCreateCompanyPlaceholderConsumer(
        IBus localBus
        , ICompanyPlaceholderAppService placeholderAppSvc)
    {
        _localBus = localBus;
        _placeholderAppSvc = placeholderAppSvc;
    }



    public async Task Consume(ConsumeContext<ICreateCompanyPlaceholderEto> context)
    {

        var Dto = context.Message.companyPlaceholderDto;


        await _placeholderAppSvc.CreateAsync(Dto);

        // Runs only after CreateAsync returns; if creation throws, the exception reaches
        // MassTransit and no event is published.
        await _localBus.Publish<CompanyPlaceholderSubscribedEvent>(new
            CompanyPlaceholderSubscribedEvent
        {
            CompanyPlaceholder = Dto
        });

    }
}
