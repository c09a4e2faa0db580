// Stand-in for Volo.Abp.Auditing.Contracts, which no registry serves here.
using System;

namespace Volo.Abp.Auditing
{
    public interface IFullAuditedObject
    {
        DateTime CreationTime { get; }
        Guid? CreatorId { get; }
        DateTime? LastModificationTime { get; }
        Guid? LastModifierId { get; }
        bool IsDeleted { get; }
        Guid? DeleterId { get; }
        DateTime? DeletionTime { get; }
    }
}
