/*
 * Registers ZWMongoDbContext with dependency injection and generates its repositories, on top of
 * the MongoDB and domain modules it depends on.
 */
using Volo.Abp.Modularity;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Placeholders.Company.Domain;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB
{
    [DependsOn(
        typeof(AbpMongoDbModule),
        typeof(CompanyPlaceholderLibDomainModule)
    )]
    public class CompanyPlaceholderLibMongoDbModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddMongoDbContext<ZWMongoDbContext>(options =>
            {
                // With includeAllEntities, repositories are also created for mapped entities that
                // are not aggregate roots.
                options.AddDefaultRepositories(includeAllEntities: true);
            });
        }
    }
}
