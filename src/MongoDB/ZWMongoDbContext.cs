/*
 * MongoDB context tied to the ZWPLMongoDb connection string that exposes the CompanyPlaceholder
 * collection and adds a null-ignoring serialization convention when its model is built.
 */
using Volo.Abp.Data;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Placeholders.Company.Domain;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB;

[ConnectionStringName("ZWPLMongoDb")]
public class ZWMongoDbContext : AbpMongoDbContext, IZwMongoDbContext
{
    public global::MongoDB.Driver.IMongoCollection<CompanyPlaceholder> CompanyPlaceholderCollection => Collection<CompanyPlaceholder>();

    protected override void CreateModel(IMongoModelBuilder modelBuilder)
    {
        // Base setup runs first, so the default mappings exist before the extension registers its
        // convention.
        base.CreateModel(modelBuilder);

        modelBuilder.Configure();
    }
}
