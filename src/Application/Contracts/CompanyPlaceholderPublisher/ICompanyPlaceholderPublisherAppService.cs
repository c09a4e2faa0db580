/*
 * Declares an application service that stores a company placeholder and publishes it. Both the
 * create and update operations take the full read-model DTO rather than the create or update input
 * types.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompanyPlaceholderPublisher;

public interface ICompanyPlaceholderPublisherAppService : IApplicationService
{
    Task CreateCompanyPlaceholderAndPublish(CompanyPlaceholderDto input);

    Task UpdateCompanyPlaceholderAndPublish(CompanyPlaceholderDto input);
}
