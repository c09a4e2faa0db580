/*
 * Reads units, unit departments and unit work locations that sit nested inside one company
 * placeholder document of the current tenant. Each method narrows to one company by id, flattens
 * its Units array with SelectMany, may then narrow to one unit, and flattens that unit's inner
 * list. The MongoDB driver's LINQ provider turns each chain into a server-side query. One method
 * starts from the repository's filtered queryable, while the others query the collection directly
 * and add the tenant condition themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories
{
    public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>, ICompanyPlaceholderRepository
    {
        /// <summary>
        /// GetQueryableAsync applies the repository's data filters, including the current-tenant
        /// filter, so no TenantId condition is written here. An unknown company or unit gives an
        /// empty list.
        /// </summary>
        public async Task<ICollection<DepartmentPlaceholderType>> GetUnitPlaceholderDepartmentsAsync(Guid companyId, Guid unitId)
        {
            // Each SelectMany flattens one embedded array, so the query walks from the company to
            // its units to the chosen unit's departments.
            return (await GetQueryableAsync())
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units).Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitDepartments)
                .ToList();
        }

        /// <summary>
        /// Returns null when the company, unit or work location id matches nothing, because
        /// FirstOrDefault is the final step.
        /// </summary>
        public async Task<IdMultiLingualNamesDict> GetCompanyPlaceholderUnitWorkLocationAsync(Guid companyId, 
            Guid unitId, Guid unitWorkLocationId)
        {
            // The queryable comes straight from the collection rather than from GetQueryableAsync,
            // so the TenantId condition written here is what limits results to the current tenant.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).
                SelectMany(cph => cph.Units).Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitWorkLocations).Where(uwl => uwl.Id == unitWorkLocationId)
                .FirstOrDefault();
        }

        public async Task<ICollection<UnitPlaceholderType>> GetCompanyPlaceholderUnitsAsync(Guid companyId)
        {
            // Gives an empty list, not null, when the company is unknown or has no units.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .ToList();
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetCompanyPlaceholderUnitWorkLocationsAsync(Guid companyId,
            Guid unitId)
        {
            // Narrows by company and then by unit as above, but returns every work location of
            // that unit instead of a single match.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units).Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitWorkLocations)
                .ToList();
        }
    }
}
