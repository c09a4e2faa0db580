/*
 * Reads parts of a company document stored in MongoDB: units, roles, employment types, and each
 * unit's work locations and departments. Every method follows the same pipeline. It gets the
 * collection from the database context and keeps only the document whose tenant matches the
 * current tenant and whose id matches the given company. It then flattens the embedded arrays with
 * SelectMany and, for single lookups, filters by the element id. List methods return every element
 * that matches, and single lookups return the first match or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;
using Volo.Abp.Domain.Repositories.MongoDB;
using MongoDB.Driver;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories
{
    public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>, ICompanyPlaceholderRepository
    {

        public async Task<UnitPlaceholderType> GetUnit(Guid companyId, Guid unitId)
        {

            // The tenant filter comes before the company id, so an id from another tenant matches
            // nothing and is treated the same as an id that does not exist.
            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .Where(ut => ut.Id == unitId);

            // The result is null when the tenant, company or unit does not match, so callers
            // cannot tell which level failed.
            return q.FirstOrDefault();

        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetRoles(Guid companyId)
        {

            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Roles);

            // Only the context is awaited. The query itself runs synchronously here and returns an
            // empty list when the company is missing or has no roles.
            return q.ToList();

        }


        public async Task<IdMultiLingualNamesDict> GetRole(Guid companyId, Guid roleId)
        {

            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Roles)
                .Where(rl => rl.Id == roleId);

            // If two roles share an id, only the first one the query yields is returned.
            return q.FirstOrDefault();

        }


        public async Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypes(Guid companyId)
        {

            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.EmployementTypes);

            // The result is empty both for an unknown company and for a company with no employment
            // types.
            return q.ToList();

        }


        public async Task<IdMultiLingualNamesDict> GetEmployementType(Guid companyId, Guid employementTypeId)
        {

            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.EmployementTypes)
                .Where(et => et.Id == employementTypeId);

            return q.FirstOrDefault();

        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetUnitWorkLocations(Guid companyId, Guid unitId)
        {

            // The second SelectMany flattens only the work locations of units that pass the unit
            // id filter. If several units shared that id, their locations would be concatenated.
            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitWorkLocations);

            // The result is empty when the company or the unit is not found.
            return q.ToList();

        }


        public async Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId)
        {

            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitWorkLocations)
                .Where(uwl => uwl.Id == unitWorkLocationId);

            // Null is returned if any of the three ids fails to match.
            return q.FirstOrDefault();

        }

        public async Task<ICollection<DepartmentPlaceholderType>> GetUnitDepartments(Guid companyId, Guid unitId)
        {

            // This uses the same two-level flattening as the work locations, but over each
            // matching unit's departments.
            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitDepartments);

            // The result is empty when the company, the unit, or the unit's departments are
            // absent.
            return q.ToList();

        }


        public async Task<DepartmentPlaceholderType> GetUnitDepartment(Guid companyId, Guid unitId, Guid unitDepartmentId)
        {

            var q = (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Units)
                .Where(ut => ut.Id == unitId)
                .SelectMany(ut => ut.UnitDepartments)
                .Where(udt => udt.Id == unitDepartmentId);

            // Null is returned for a department id that does not belong to this unit, even if it
            // exists under another unit.
            return q.FirstOrDefault();

        }

    }
}
