/*
 * Reads the work locations of one company of the current tenant straight from the MongoDB
 * collection, as part of the company placeholder repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using Volo.Abp.Data;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using AutoMapper;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB.Repositories;

public partial class CompanyPlaceholderRepository : MongoDbRepository<ZWMongoDbContext, CompanyPlaceholder, Guid>, ICompanyPlaceholderRepository
{
    public async Task<ICollection<IdMultiLingualNamesDict>> GetAllWorkLocations(Guid companyId)
    {
        var db = await GetDbContextAsync();
        IQueryable<CompanyPlaceholder> query = db.Collection<CompanyPlaceholder>().AsQueryable();
        query = query.Where(cph => cph.TenantId == CurrentTenant.Id);

        // Filtering by id and then flattening with SelectMany returns that company's WorkLocations
        // as one list; an unknown id or another tenant's company yields an empty list, not an
        // error.
        return query.Where(x => x.Id == companyId)
            .SelectMany(cph => cph.WorkLocations)
            .ToList();
    }

}
