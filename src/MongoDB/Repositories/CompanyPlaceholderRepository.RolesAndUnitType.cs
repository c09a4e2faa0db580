/*
 * Reads the roles and unit types embedded in company documents in MongoDB, limited to the current
 * tenant. Each method gets the database context, filters the CompanyPlaceholder collection by
 * tenant and then by company id, and uses SelectMany to flatten the embedded array before
 * narrowing it to one entry or returning it whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;
using ZENVELIX.Common.Objects.Shared;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories
{
    public partial class CompanyPlaceholderRepository
      : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>,
            ICompanyPlaceholderRepository
    {
        /// <summary>
        /// Returns every role of the matching company, or an empty list when no company in this
        /// tenant has that id.
        /// </summary>
        public async Task<ICollection<IdMultiLingualNamesDict>> GetRolesAsync(Guid companyId)
        {
            var dbContext = await GetDbContextAsync();
            var query = dbContext.Collection<CompanyPlaceholder>().AsQueryable()
                 .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Roles);


            // The query only runs here; the earlier steps build it, and it runs synchronously.
            return query.ToList();
        }
        /// <summary>
        /// Returns null when the company or role is missing; if two roles share roleId, the first
        /// is returned without error.
        /// </summary>
        public async Task<IdMultiLingualNamesDict> GetRoleAsync(Guid companyId, Guid roleId)
        {
            var dbContext = await GetDbContextAsync();

            // Query to access the Roles collection embedded in the CompanyPlaceholder document
            return dbContext.Collection<CompanyPlaceholder>().AsQueryable()
                 .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Roles)
                .Where(rl => rl.Id == roleId)
                .FirstOrDefault();
        }

        /// <summary>
        /// Reads the unit with this id inside the company, matched on company, tenant and unit id.
        /// Returns default when nothing matches and throws if more than one unit matches.
        /// </summary>
        public async Task<UnitPlaceholderType> GetUnitTypeAsync(Guid companyId, Guid unitId)
        {
            var dbContext = await GetDbContextAsync();

            // SelectMany turns each company into its embedded units, so the next filter tests unit
            // ids rather than company ids.
            var query = dbContext.Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .Where(ut => ut.Id == unitId);

            // This query runs asynchronously, unlike the two role reads above.
            return await query.SingleOrDefaultAsync();
        }
    }
}
