/*
 * Update event built by the publisher service; like the create event, it carries the caller's full
 * DTO.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging
{
    public class UpdateCompanyPlaceholderEto : IUpdateCompanyPlaceholderEto
    {
        public CompanyPlaceholderDto companyPlaceholderDto { get; set; }
    }
}
