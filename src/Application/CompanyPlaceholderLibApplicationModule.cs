/*
 * ABP module for the application layer. It pulls in AutoMapper, the domain module and ABP's DDD
 * application modules, and registers this assembly's profiles as the object mapper for this
 * module's context.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AutoMapper;
using ZENVELIX.Common.Placeholders.Company.Domain;
using Volo.Abp.Modularity;
using Volo.Abp.Application;

namespace ZENVELIX.Common.Placeholders.Company.Application;


[DependsOn(typeof(AbpAutoMapperModule)
	,typeof(CompanyPlaceholderLibDomainModule)
        ,typeof(AbpDddApplicationModule)
    ,typeof(AbpDddApplicationContractsModule)
)]
public class CompanyPlaceholderLibApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<CompanyPlaceholderLibApplicationModule>();
        // Passing validate: false skips AutoMapper's configuration check, so maps with unmapped
        // destination members still load at startup.
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<CompanyPlaceholderLibApplicationModule>(validate: false); });
    }
}
