/*
 * Handles update-company messages on the CompBenefitsSvc queue by passing the carried DTO to the
 * placeholder app service's CreateAsync. Unlike the create consumer, it publishes no follow-up
 * event. The base class only sets its object-mapper context.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;

using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using MassTransit;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.AppService;


namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers.CompBenefitsSvc;

public class CompBenefitsSvcUpdateCompanyPlaceholderConsumer :BaseCompanyPlaceholderAppService,
    IConsumer<IUpdateCompanyPlaceholderEto>
{

    private readonly ICompanyPlaceholderAppService _placeholderAppSvc;

    /// <summary>
    /// Only the app service is injected; with no bus to publish on, this consumer sends no
    /// follow-up event.
    /// </summary>
    public CompBenefitsSvcUpdateCompanyPlaceholderConsumer(
       
        ICompanyPlaceholderAppService placeholderAppSvc)
    {
        
        _placeholderAppSvc = placeholderAppSvc;
    }



    public async Task Consume(ConsumeContext<IUpdateCompanyPlaceholderEto> context)
    {

        var Dto =  context.Message.companyPlaceholderDto;


        await _placeholderAppSvc.CreateAsync(Dto);


    }


}
