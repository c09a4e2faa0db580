/*
 * Declares the payload contracts for company-created and company-updated events. Both expose the
 * same read-model DTO property under a lower-camel name.
 */
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;

public interface ICreateCompanyPlaceholderEto
{
    public CompanyPlaceholderDto companyPlaceholderDto { get; set; }
}

public interface IUpdateCompanyPlaceholderEto
{
    public CompanyPlaceholderDto companyPlaceholderDto { get; set; }
}
