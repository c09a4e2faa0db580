// Stand-in for Volo.Abp.MongoDB, which no registry serves here. The database work is done by the
// real MongoDB.Driver: the provider opens the database that the context's connection string names,
// and the repository reads and writes the entity's collection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Driver;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;
using Volo.Abp.MongoDB;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.MongoDB
{
    public class AbpMongoDbModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            // Driver 3 stores no Guid until a representation is chosen.
            BsonSerializer.TryRegisterSerializer(new GuidSerializer(GuidRepresentation.Standard));
        }
    }

    public interface IAbpMongoDbContext
    {
        IMongoCollection<T> Collection<T>();
    }

    public interface IMongoModelBuilder
    {
    }

    public class MongoModelBuilder : IMongoModelBuilder
    {
    }

    public abstract class AbpMongoDbContext : IAbpMongoDbContext
    {
        private static readonly HashSet<Type> ModelsCreated = new HashSet<Type>();

        public IMongoDatabase Database { get; private set; }

        public virtual IMongoCollection<T> Collection<T>() => Database.GetCollection<T>(typeof(T).Name);

        protected virtual void CreateModel(IMongoModelBuilder modelBuilder)
        {
        }

        public void InitializeDatabase(IMongoDatabase database)
        {
            lock (ModelsCreated)
            {
                if (ModelsCreated.Add(GetType()))
                {
                    CreateModel(new MongoModelBuilder());
                }
            }

            Database = database;
        }
    }

    public interface IMongoDbContextProvider<TMongoDbContext> where TMongoDbContext : IAbpMongoDbContext
    {
        Task<TMongoDbContext> GetDbContextAsync();
    }

    public class MongoDbContextProvider<TMongoDbContext> : IMongoDbContextProvider<TMongoDbContext>
        where TMongoDbContext : AbpMongoDbContext, new()
    {
        private readonly Lazy<TMongoDbContext> _dbContext;

        public MongoDbContextProvider(IConfiguration configuration)
        {
            _dbContext = new Lazy<TMongoDbContext>(() =>
            {
                var name = typeof(TMongoDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name ?? "Default";
                var url = new MongoUrl(configuration.GetConnectionString(name)
                    ?? throw new AbpException($"No connection string named {name} is configured."));
                var dbContext = new TMongoDbContext();
                dbContext.InitializeDatabase(new MongoClient(url).GetDatabase(url.DatabaseName));
                return dbContext;
            });
        }

        /// <summary>
        /// One context is created on first use and kept for the provider's lifetime, because the
        /// provider is registered as a singleton; ABP creates contexts per unit of work instead.
        /// </summary>
        public Task<TMongoDbContext> GetDbContextAsync() => Task.FromResult(_dbContext.Value);
    }

    public class AbpMongoDbContextRegistrationOptions
    {
        public bool RegisterDefaultRepositories { get; private set; }
        public bool IncludeAllEntitiesForDefaultRepositories { get; private set; }

        public AbpMongoDbContextRegistrationOptions AddDefaultRepositories(bool includeAllEntities = false)
        {
            RegisterDefaultRepositories = true;
            IncludeAllEntitiesForDefaultRepositories = includeAllEntities;
            return this;
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMongoDbServiceCollectionExtensions
    {
        public static IServiceCollection AddMongoDbContext<TMongoDbContext>(this IServiceCollection services,
            Action<AbpMongoDbContextRegistrationOptions> optionsBuilder = null)
            where TMongoDbContext : AbpMongoDbContext, new()
        {
            // The options are built and then dropped, so AddDefaultRepositories has no effect
            // here; in ABP it registers repositories for the context's entities.
            optionsBuilder?.Invoke(new AbpMongoDbContextRegistrationOptions());
            services.AddSingleton<IMongoDbContextProvider<TMongoDbContext>, MongoDbContextProvider<TMongoDbContext>>();
            return services;
        }
    }
}

namespace Volo.Abp.Domain.Repositories.MongoDB
{
    public class MongoDbRepository<TMongoDbContext, TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
        where TMongoDbContext : IAbpMongoDbContext
        where TEntity : class, IEntity<TKey>
    {
        private readonly IMongoDbContextProvider<TMongoDbContext> _dbContextProvider;

        public ICurrentTenant CurrentTenant { get; } = new CurrentTenant();

        public MongoDbRepository(IMongoDbContextProvider<TMongoDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        protected Task<TMongoDbContext> GetDbContextAsync() => _dbContextProvider.GetDbContextAsync();

        protected async Task<IMongoCollection<TEntity>> GetCollectionAsync() =>
            (await GetDbContextAsync()).Collection<TEntity>();

        /// <summary>
        /// The collection as a queryable; a multi-tenant entity is seen only inside its tenant.
        /// </summary>
        public async Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            // Only the tenant filter is applied; ABP also hides soft-deleted entities by default.
            var queryable = (await GetCollectionAsync()).AsQueryable();
            if (!typeof(IMultiTenant).IsAssignableFrom(typeof(TEntity)))
            {
                return queryable;
            }

            var entity = Expression.Parameter(typeof(TEntity), "e");
            var sameTenant = Expression.Equal(Expression.Property(entity, nameof(IMultiTenant.TenantId)),
                Expression.Constant(CurrentTenant.Id, typeof(Guid?)));
            return queryable.Where(Expression.Lambda<Func<TEntity, bool>>(sameTenant, entity));
        }

        /// <summary>
        /// The entity is stored as given; ABP's repository fills in creation time, creator and
        /// tenant before inserting.
        /// </summary>
        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            await (await GetCollectionAsync()).InsertOneAsync(entity);
            return entity;
        }

        public async Task<TEntity> UpdateAsync(TEntity entity)
        {
            // A replace that matches nothing passes silently, and no modification audit fields are
            // set; ABP sets those fields and checks the concurrency stamp.
            await (await GetCollectionAsync()).ReplaceOneAsync(IdFilter(entity.Id), entity);
            return entity;
        }

        public async Task DeleteAsync(TKey id)
        {
            // The document is always removed; ABP marks a soft-delete entity as deleted instead.
            await (await GetCollectionAsync()).DeleteOneAsync(IdFilter(id));
        }

        private static FilterDefinition<TEntity> IdFilter(TKey id)
        {
            var entity = Expression.Parameter(typeof(TEntity), "e");
            var idOf = Expression.Lambda<Func<TEntity, TKey>>(Expression.Property(entity, nameof(IEntity<TKey>.Id)), entity);
            return Builders<TEntity>.Filter.Eq(idOf, id);
        }
    }
}
