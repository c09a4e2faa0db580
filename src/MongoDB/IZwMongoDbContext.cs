/*
 * Declares the MongoDB context that exposes the collection of company placeholders. The attribute
 * binds it to a named connection string.
 */
using MongoDB.Driver;
using Volo.Abp.Data;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB;

/// <summary>
/// ABP resolves the database connection by this name from configuration.
/// </summary>
[ConnectionStringName("ZWPLMongoDb")]
public interface IZwMongoDbContext : IAbpMongoDbContext
{
    /// <summary>
    /// The typed collection that stores CompanyPlaceholder entities.
    /// </summary>
    IMongoCollection<CompanyPlaceholder> CompanyPlaceholderCollection { get; }
}
