/*
 * ABP module for the application contracts layer. DependsOn makes ABP load the shared domain, DDD
 * application contracts and authorization modules before this one.
 */
using Volo.Abp.Application;
using Volo.Abp.Authorization;
using Volo.Abp.Modularity;
using ZENVELIX.Common.Placeholders.Company.Domain.Shared;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts
{
    [DependsOn(
        typeof(CompanyPlaceholderLibDomainSharedModule),
        typeof(AbpDddApplicationContractsModule),
        typeof(AbpAuthorizationModule)
        )]
    public class CompanyPlaceholderLibApplicationContractsModule : AbpModule
    {

    }
}
