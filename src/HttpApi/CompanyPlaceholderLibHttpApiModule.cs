/*
 * Registers the library's HTTP API with ABP. It pulls in the contracts and MVC modules, adds this
 * assembly's controllers to MVC, and layers the ABP UI texts under the library's localization
 * resource.
 */
using Localization.Resources.AbpUi;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Domain.Shared.Localization;

namespace ZENVELIX.Common.Placeholders.Company.HttpApi;

[DependsOn(
    typeof(CompanyPlaceholderLibApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule)
    )]
public class CompanyPlaceholderLibHttpApiModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // This runs in pre-configuration, before MVC is built, so the controllers in this
            // assembly are discovered; the IfNotExists form keeps the part from being added twice.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(CompanyPlaceholderLibHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Get<CompanyPlaceholderLibResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }
}
