// Stand-in for Volo.Abp.MultiTenancy, which no registry serves here. The current tenant lives in
// an async-local value, so it flows with the call and needs no container.
using System;
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }

    public interface ICurrentTenant
    {
        Guid? Id { get; }

        IDisposable Change(Guid? id);
    }

    public class CurrentTenant : ICurrentTenant, ITransientDependency
    {
        private static readonly AsyncLocal<Guid?> CurrentId = new AsyncLocal<Guid?>();

        public Guid? Id => CurrentId.Value;

        public IDisposable Change(Guid? id)
        {
            var previous = CurrentId.Value;
            CurrentId.Value = id;
            return new DisposeAction(() => CurrentId.Value = previous);
        }
    }
}
