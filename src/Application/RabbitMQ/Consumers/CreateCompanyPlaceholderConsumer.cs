/*
 * Handles create-company messages on the endpoint set up by RegisterCompanyPlaceholderConsumerBus.
 * It stores the DTO through the placeholder app service and then publishes a
 * CompanyPlaceholderSubscribedEvent with that DTO, so other code learns the company now exists
 * locally.
 */
using MassTransit;

using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using System.Threading.Tasks;

namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers;

public class CreateCompanyPlaceholderConsumer :
    IConsumer<ICreateCompanyPlaceholderEto>
{

    /// <summary>
    /// The default IBus, separate from the placeholder bus this consumer listens on.
    /// </summary>
    private readonly IBus _localBus;
    private readonly ICompanyPlaceholderAppService _placeholderAppSvc;

    public CreateCompanyPlaceholderConsumer(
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

        // Sent only once CreateAsync has completed; an exception there stops the event.
        await _localBus.Publish<CompanyPlaceholderSubscribedEvent>(new
            CompanyPlaceholderSubscribedEvent
            {
                CompanyPlaceholder = Dto
            });

    }







}
