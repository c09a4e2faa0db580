/*
 * Declares an application service that sends company placeholder events, one method for creation
 * and one for update, each taking a single event object.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;

namespace ZENVELIX.Common.Placeholders.Company.Application.Messaging;

public interface ICompanyPlaceholderEventPublisherAppService : IApplicationService
{
    // Company events
    Task PublishCreatedCompanyPlh(CreateCompanyPlaceholderEto createCompanyPlaceholderEto);
    Task PublishUpdatedCompanyPlh(UpdateCompanyPlaceholderEto updateCompanyPlaceholderEto);
}
