// Stand-in for Volo.Abp.Ddd.Domain, which no registry serves here.
using System;
using System.Threading.Tasks;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Domain
{
    public class AbpDddDomainModule : AbpModule
    {
    }
}

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    /// <summary>
    /// Unlike ABP's aggregate root, this one carries no extra properties, concurrency stamp or
    /// domain events, only the key and the audit fields.
    /// </summary>
    public abstract class FullAuditedAggregateRoot<TKey> : Volo.Abp.Domain.Entities.IEntity<TKey>, IFullAuditedObject
    {
        public TKey Id { get; protected set; }
        public DateTime CreationTime { get; protected set; }
        public Guid? CreatorId { get; protected set; }
        public DateTime? LastModificationTime { get; set; }
        public Guid? LastModifierId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid? DeleterId { get; set; }
        public DateTime? DeletionTime { get; set; }

        protected FullAuditedAggregateRoot()
        {
        }

        protected FullAuditedAggregateRoot(TKey id)
        {
            Id = id;
        }
    }
}

namespace Volo.Abp.Domain.Services
{
    public abstract class DomainService : ITransientDependency
    {
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class, Volo.Abp.Domain.Entities.IEntity<TKey>
    {
        Task<TEntity> InsertAsync(TEntity entity);

        Task<TEntity> UpdateAsync(TEntity entity);

        Task DeleteAsync(TKey id);
    }
}
