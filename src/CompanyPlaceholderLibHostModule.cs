/*
 * Host module that loads Autofac, the application module and the MongoDB module, then makes units
 * of work non-transactional by default.
 */
using Volo.Abp.Autofac;
using Volo.Abp.Modularity;
using ZENVELIX.Common.Placeholders.Company.Application;
using ZENVELIX.Common.Placeholders.Company.MongoDB;
using Volo.Abp.Uow;

namespace ZENVELIX.Common.Placeholders.Company
{
    [DependsOn(
        typeof(AbpAutofacModule),
        typeof(CompanyPlaceholderLibApplicationModule),
        typeof(CompanyPlaceholderLibMongoDbModule)
    )]
    public class CompanyPlaceholderLibHostModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            Configure<AbpUnitOfWorkDefaultOptions>((options) =>
            {
                // This default applies only where a unit of work leaves its transactional flag
                // unset; an explicit flag still takes effect.
                options.TransactionBehavior = UnitOfWorkTransactionBehavior.Disabled;
            });
        }
    }
}
