/*
 * Stores and reads company placeholder documents in MongoDB, each holding embedded lists of work
 * locations, designations, departments and units. Writes go straight to the driver collection: an
 * insert, a replace-or-insert by id, and single-field updates of IsDeleted and IsPublished, while
 * deletion goes through the base repository. The driver-level writes match on id alone, whereas
 * every read also requires the document's TenantId to equal the current tenant's id. The nested
 * lookups select one company, then flatten one embedded array with SelectMany, so an unknown
 * company yields an empty list or null rather than an error.
 */
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories
{
    public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>,
        ICompanyPlaceholderRepository
    {
        private readonly IMongoDbContextProvider<ZWMongoDbContext> dbContextProvider;

        /// <summary>
        /// The provider is handed to the base repository, which supplies GetCollectionAsync,
        /// GetDbContextAsync, DeleteAsync and CurrentTenant used below.
        /// </summary>
        public CompanyPlaceholderRepository(IMongoDbContextProvider<ZWMongoDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
            this.dbContextProvider = dbContextProvider;
        }

        public async Task<CompanyPlaceholder> CreateCompanyPlaceholderAsync(CompanyPlaceholder companyPlaceholder)
        {
            var collection = await GetCollectionAsync();

            // MongoDB keeps _id unique, so inserting an object whose Id already exists fails with
            // a duplicate key error instead of overwriting.
            await collection.InsertOneAsync(companyPlaceholder);

            // The same instance passed in is returned, not a copy read back from the database.
            return companyPlaceholder;
        }

        public async Task<CompanyPlaceholder> UpsertAsync(CompanyPlaceholder companyPlaceholder)
        {
            var collection = await GetCollectionAsync();

            // Matching is on Id only, so a document with that id is replaced whatever its
            // TenantId.
            var filter = Builders<CompanyPlaceholder>.Filter.Eq(cmp => cmp.Id, companyPlaceholder.Id);

            var options = new ReplaceOptions
            {
                IsUpsert = true
            };

            // With IsUpsert set, a missing id inserts the object as a new document; otherwise the
            // whole stored document is replaced by this one.
            await collection.ReplaceOneAsync(filter, companyPlaceholder, options);

            return companyPlaceholder;
        }

        public async Task DeleteCompanyPlaceholderAsync(Guid companyId)
        {
            // Delegates to the base repository's DeleteAsync, so any behaviour that base method
            // applies to this entity applies here too.
            await DeleteAsync(companyId);
        }

        public async Task<CompanyPlaceholder> GetCompanyPlaceholderAsync(Guid companyId)
        {
            // Both conditions must hold, so an id belonging to another tenant returns null just as
            // a missing id does.
            var queryable = (await GetCollectionAsync()).AsQueryable().Where(cmp => cmp.TenantId == CurrentTenant.Id)
                .Where(cmp => cmp.Id == companyId);

            return queryable.FirstOrDefault();
        }

        public async Task<List<CompanyPlaceholder>> GetUnPublishedPlaceholders()
        {
            var collection = await GetCollectionAsync();

            // Only the current tenant's documents that are not yet published are returned.
            var filter = Builders<CompanyPlaceholder>.Filter.Eq(cmp => cmp.TenantId, CurrentTenant.Id)
                & Builders<CompanyPlaceholder>.Filter.Eq(cmp => cmp.IsPublished, false);

            // Find is run synchronously; with no matching documents ToList gives an empty list.
            var companyPlaceholders = collection.Find(filter).ToList();

            if (companyPlaceholders == null)
                return null;

            return companyPlaceholders;
        }

        public async Task UpdateAsPublished(Guid companyId)
        {
            var collection = await GetCollectionAsync();

            // The filter is on Id alone, so no tenant check applies, and an id with no match
            // updates nothing.
            var filter = Builders<CompanyPlaceholder>.Filter.Eq(cmp => cmp.Id, companyId);

            // Only IsPublished is set to true; this is the flag GetUnPublishedPlaceholders filters
            // on, so an updated document drops out of that list.
            collection.UpdateMany(filter, Builders<CompanyPlaceholder>.Update.Set(item => item.IsPublished, true));
        }

        public async Task<List<CompanyPlaceholder>> GetAllAsync()
        {
            var collection = await GetCollectionAsync();

            // Reads the current tenant's documents only.
            var filter = Builders<CompanyPlaceholder>.Filter.Eq(cmp => cmp.TenantId, CurrentTenant.Id);

            var companyPlaceholders = collection.Find(filter).ToList();

            if (companyPlaceholders == null)
                return null;

            return companyPlaceholders;
        }

        public async Task<CompanyPlaceholder> UpdateCompanyPlaceholderAsync(CompanyPlaceholder companyPlaceholder)
        {
            var collection = await GetCollectionAsync();

            // Only the IsDeleted flag is written. Every other field of the passed object is ignored,
            // and an id with no match changes nothing.
            await collection.UpdateOneAsync(a => a.Id == companyPlaceholder.Id,
                Builders<CompanyPlaceholder>.Update.Set(a => a.IsDeleted, companyPlaceholder.IsDeleted));

            // The document is read back after the update with the tenant filter added, so the
            // result is null when the id is missing or the document belongs to another tenant.
            return (await GetCollectionAsync()).AsQueryable().Where(cmp => cmp.TenantId == CurrentTenant.Id)
                .Where(cmp => cmp.Id == companyPlaceholder.Id).FirstOrDefault();
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetWorkLocations(Guid companyId)
        {
            // SelectMany flattens the WorkLocations array of the matching company; if no company
            // matches, the result is an empty list.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.WorkLocations).ToList();
        }

        public async Task<IdMultiLingualNamesDict> GetWorkLocation(Guid companyId, Guid workLocationId)
        {
            // The company is narrowed first, then its work locations are searched by id; null
            // comes back when either the company or the item is absent.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.WorkLocations)
                .Where(wl => wl.Id == workLocationId).FirstOrDefault();
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetDesignations(Guid companyId)
        {
            // Same shape as GetWorkLocations, flattening the Designations array instead.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.Designations).ToList();
        }

        public async Task<IdMultiLingualNamesDict> GetDesignation(Guid companyId, Guid designationId)
        {
            // Returns null when the company or the designation id is not found.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.Designations)
                .Where(dsg => dsg.Id == designationId).FirstOrDefault();
        }

        public async Task<ICollection<DepartmentPlaceholderType>> GetDepartments(Guid companyId)
        {
            // Flattens the Departments array of the current tenant's matching company.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.Departments).ToList();
        }

        public async Task<DepartmentPlaceholderType> GetDepartment(Guid companyId, Guid departmentId)
        {
            // Returns null when the company or the department id is not found.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.Departments).Where(dpt => dpt.Id == departmentId)
                .FirstOrDefault();
        }

        public async Task<List<DepartmentPlaceholderType>> GetDepartmentsByLeadUserId(Guid companyId, Guid leadUserId)
        {
            // Every department of the company whose DepartmentLead.Id equals leadUserId is
            // returned, so one user may lead several departments; no match gives an empty list.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id).Where(cph => cph.Id == companyId)
                .SelectMany(cph => cph.Departments).Where(dpt => dpt.DepartmentLead.Id == leadUserId).ToList();
        }

        public async Task<ICollection<UnitPlaceholderType>> GetUnits(Guid companyId)
        {
            // Flattens the Units array of the current tenant's matching company; an unknown
            // company gives an empty list.
            return (await GetDbContextAsync()).Collection<CompanyPlaceholder>().AsQueryable()
                .Where(cph => cph.TenantId == CurrentTenant.Id)
                .Where(cph => cph.Id == companyId).SelectMany(cph => cph.Units).ToList();
        }
    }
}
