/*
 * Declares an ABP module whose only dependency is the ABP DDD domain module.
 */
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace ZENVELIX.Common.Placeholders.Company.Domain;

[DependsOn(typeof(AbpDddDomainModule))]
public class CompanyPlaceholderLibDomainModule : AbpModule
{
}
