/*
 * Reads the designation and employment-type lists embedded in one company document of the current
 * tenant. Each method opens the database context, filters the company collection by both the
 * current tenant's id and the given company id, then flattens that document's embedded array with
 * SelectMany; the single-item methods add an id filter and take the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.MongoDB;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using MongoDB.Bson;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using Volo.Abp.MultiTenancy;
using Microsoft.Extensions.DependencyInjection;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories
{
    public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>, ICompanyPlaceholderRepository
    {
        public async Task<ICollection<IdMultiLingualNamesDict>> GetDesignationsAsync(Guid companyId)
        {
            var curDbContext = await GetDbContextAsync();

            // The driver's LINQ provider translates the whole query, including SelectMany, and
            // ToList runs it synchronously; an unknown company, or one owned by another tenant,
            // gives an empty list.
            return (curDbContext.Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Designations).ToList());
        }
        public async Task<IdMultiLingualNamesDict> GetDesignationAsync(Guid companyId, Guid designationId)
        {
            var curDbContext = await GetDbContextAsync();

            var designations = curDbContext.Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Designations);

            // FirstOrDefault runs the query and returns null when either the company or the
            // designation id is not found.
            return designations.Where(dsg => dsg.Id==designationId).FirstOrDefault();
        }
        public async Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypesAsync(Guid companyId)
        {
            var curDbContext = await GetDbContextAsync();

            // Same query shape as for designations, but awaited with ToListAsync so the call does
            // not block while the server answers.
            return (await curDbContext.Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.EmployementTypes).ToListAsync());
        }
        public async Task<IdMultiLingualNamesDict> GetEmployementTypeAsync(Guid companyId, Guid employementTypeId)
        {
            var curDbContext = await GetDbContextAsync();

            var employementTypes = curDbContext.Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.EmployementTypes);

            // Returns null when the company has no employment type with that id.
            return employementTypes.Where(et => et.Id == employementTypeId).FirstOrDefault();
        }
    }
}
