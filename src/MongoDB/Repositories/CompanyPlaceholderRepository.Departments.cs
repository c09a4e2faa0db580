/*
 * Reads the departments stored inside a company document, limited to the current tenant. Each
 * query keeps only the company with the given id and tenant, flattens its Departments array with
 * SelectMany, then may filter those departments. The MongoDB driver turns the LINQ into a
 * server-side query; only getting the context is awaited, and ToList or FirstOrDefault runs the
 * query synchronously.
 */
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using Volo.Abp.Domain.Repositories.MongoDB;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories
{
    public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>, ICompanyPlaceholderRepository
    {

        public async Task<ICollection<DepartmentPlaceholderType>> GetDepartmentPlaceholders(Guid companyId)
        {
            // Gives an empty list when no company with this id belongs to the current tenant.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable().Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId).SelectMany(cph => cph.Departments).ToList();
        }

        public async Task<DepartmentPlaceholderType> GetDepartmentAsync(Guid companyId, Guid departmentId)
        {
            // FirstOrDefault gives null when either the company or the department is not found.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable().Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId).SelectMany(cph => cph.Departments).Where(dpt => dpt.Id == departmentId).FirstOrDefault();
        }

        public async Task<List<DepartmentPlaceholderType>> GetDepartmentListByLeadAsync(Guid companyId, Guid leadUserId)
        {
            // Keeps only departments whose embedded lead has the given Id.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable().Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId).SelectMany(cph => cph.Departments).Where(dpt => dpt.DepartmentLead.Id == leadUserId).ToList();
        }
    }
}
