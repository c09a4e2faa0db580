/*
 * Serves the api/company-placeholders route by handing the injected app service to the shared base
 * controller, which is typed with the library's localization resource.
 */
using Microsoft.AspNetCore.Mvc;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Domain.Shared.Localization;
using ZENVELIX.Common.Placeholders.Company.HttpApi.Controllers;

namespace Example;

[Route("api/company-placeholders")]
public class CompanyPlaceholdersController(ICompanyPlaceholderAppService appSvc)
    : CompanyPlaceholderControllerBase<CompanyPlaceholderLibResource>(appSvc)
{
}
