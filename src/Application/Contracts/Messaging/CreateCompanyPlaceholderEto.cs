/*
 * Create event built by the publisher service; it carries the caller's full DTO under a lowercase
 * property name.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging
{
    public class CreateCompanyPlaceholderEto : ICreateCompanyPlaceholderEto
    {
        public CompanyPlaceholderDto companyPlaceholderDto { get; set; }
    }
}
