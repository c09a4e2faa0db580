/*
 * Base application service whose derived services map objects with the application module's
 * AutoMapper profiles.
 */
using Volo.Abp.Application.Services;


namespace ZENVELIX.Common.Placeholders.Company.Application.AppService;
public abstract class BaseCompanyPlaceholderAppService : ApplicationService
{
    protected BaseCompanyPlaceholderAppService()
    {
        ObjectMapperContext = typeof(CompanyPlaceholderLibApplicationModule);

    }

}
