/*
 * Looks up units and unit departments embedded in company documents, limited to the current
 * tenant. Each method opens the Mongo collection through the repository's context, filters by
 * tenant and company id, then uses SelectMany to flatten the nested arrays down to the wanted
 * level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories;

public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>, ICompanyPlaceholderRepository
{
    public async Task<UnitPlaceholderType> GetCompanyUnitAsync(Guid companyId, Guid unitId)
    {
        var queryable = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable();
        // Filtering on tenant first means a company id from another tenant yields no match;
        // FirstOrDefault then returns the default value rather than throwing.
        return queryable.Where(cph => cph.TenantId == CurrentTenant.Id)
                        .Where(cph => cph.Id == companyId)
                        .SelectMany(cph => cph.Units)
                        .FirstOrDefault(ut => ut.Id == unitId);
    }

    public async Task<DepartmentPlaceholderType> GetUnitDepartmentAsync(Guid companyId, Guid unitId, Guid unitDepartmentId)
    {
        var queryable = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable();
        // Two SelectMany steps go from company to units to departments; the unit filter sits
        // between them so only that unit's departments are searched.
        return queryable.Where(cph => cph.TenantId == CurrentTenant.Id)
                        .Where(cph => cph.Id == companyId)
                        .SelectMany(cph => cph.Units)
                        .Where(ut => ut.Id == unitId)
                        .SelectMany(ut => ut.UnitDepartments)
                        .FirstOrDefault(udt => udt.Id == unitDepartmentId);
    }

    public async Task<ICollection<DepartmentPlaceholderType>> GetUnitDepartmentsAsync(Guid companyId, Guid unitId)
    {
        var queryable = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable();
        // Returns an empty list when the company or unit is absent or the unit has no departments.
        return queryable
               .Where(cph => cph.TenantId == CurrentTenant.Id)
               .Where(cph => cph.Id == companyId)
               .SelectMany(cph => cph.Units)
               .Where(ut => ut.Id == unitId)
               .SelectMany(ut => ut.UnitDepartments)
               .ToList();
    }
}
