/*
 * Handles create-company messages on the LeaveSvc queue. It stores the DTO through the placeholder
 * app service, then publishes a CompanyPlaceholderSubscribedEvent on the default bus. If
 * CreateAsync throws, the event is skipped.
 */
using MassTransit;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;


namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers.LeaveSvc;

public class LeaveSvcCreateCompanyPlaceholderConsumer :
    IConsumer<ICreateCompanyPlaceholderEto>
{

    private readonly IBus _localBus;
    private readonly ICompanyPlaceholderAppService _placeholderAppSvc;

    public LeaveSvcCreateCompanyPlaceholderConsumer(
        IBus localBus
        , ICompanyPlaceholderAppService placeholderAppSvc)
    {
        _localBus = localBus;
        _placeholderAppSvc = placeholderAppSvc;
    }

    /// <summary>
    /// This constructor leaves both fields null, so Consume can run only on an instance built by
    /// the constructor that takes the bus and app service.
    /// </summary>
    public LeaveSvcCreateCompanyPlaceholderConsumer()
    {
    }

    /// <summary>
    /// Awaits storage before publishing, so listeners to the event can rely on the company already
    /// being saved.
    /// </summary>
    public async Task Consume(ConsumeContext<ICreateCompanyPlaceholderEto> context)
    {

        var Dto = context.Message.companyPlaceholderDto;


        await _placeholderAppSvc.CreateAsync(Dto);

        await _localBus.Publish<CompanyPlaceholderSubscribedEvent>(new
            CompanyPlaceholderSubscribedEvent
            {
                CompanyPlaceholder = Dto
            });

    }


}
