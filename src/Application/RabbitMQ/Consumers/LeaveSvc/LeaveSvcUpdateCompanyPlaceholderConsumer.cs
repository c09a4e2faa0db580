/*
 * Handles update-company messages on the LeaveSvc queue by handing the carried DTO to the
 * placeholder app service's CreateAsync. It publishes nothing afterwards. It derives from the base
 * app service for its object-mapper context.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using MassTransit;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.AppService;


namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Consumers.LeaveSvc;

public class LeaveSvcUpdateCompanyPlaceholderConsumer :BaseCompanyPlaceholderAppService,
    IConsumer<IUpdateCompanyPlaceholderEto>
{

    
    private readonly ICompanyPlaceholderAppService _placeholderAppSvc;

    /// <summary>
    /// The app service is the only dependency, so Consume's whole effect is the single CreateAsync
    /// call.
    /// </summary>
    public LeaveSvcUpdateCompanyPlaceholderConsumer(
       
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
