/*
 * Abstract base that sets the library's localization resource in its constructor for every API
 * controller deriving from it.
 */
using ZENVELIX.Common.Placeholders.Company.Domain.Shared.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace ZENVELIX.Common.Placeholders.Company.HttpApi;

public abstract class CompanyPlaceholderLibController : AbpControllerBase
{
    protected CompanyPlaceholderLibController()
    {
        LocalizationResource = typeof(CompanyPlaceholderLibResource);
    }
}
