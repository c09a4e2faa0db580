// Stand-in for Volo.Abp.Ddd.Application and Volo.Abp.Ddd.Application.Contracts, which no registry
// serves here.
using System;
using Volo.Abp.Auditing;
using Volo.Abp.AutoMapper;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Application
{
    public class AbpDddApplicationModule : AbpModule
    {
    }

    public class AbpDddApplicationContractsModule : AbpModule
    {
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService : IRemoteService
    {
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        /// <summary>
        /// The module whose assembly holds the AutoMapper profiles that ObjectMapper uses.
        /// </summary>
        public Type ObjectMapperContext { get; set; }

        /// <summary>
        /// ABP resolves the mapper from the service container; here it is built from the AutoMapper
        /// profiles in ObjectMapperContext's assembly, and a null context throws.
        /// </summary>
        protected IObjectMapper ObjectMapper => AutoMapperObjectMapper.For(ObjectMapperContext);

        public ICurrentTenant CurrentTenant { get; } = new CurrentTenant();
    }
}

namespace Volo.Abp.Application.Dtos
{
    public class FullAuditedEntityDto<TKey> : IFullAuditedObject
    {
        public TKey Id { get; set; }
        public DateTime CreationTime { get; set; }
        public Guid? CreatorId { get; set; }
        public DateTime? LastModificationTime { get; set; }
        public Guid? LastModifierId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid? DeleterId { get; set; }
        public DateTime? DeletionTime { get; set; }
    }
}
