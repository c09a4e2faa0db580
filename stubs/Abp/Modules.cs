// Stand-in for the modules of Volo.Abp.Autofac, Volo.Abp.Authorization and Volo.Abp.Validation,
// which no registry serves here. They only take part in the module graph; the standard container
// of Volo.Abp.Core is used in place of Autofac.
using Volo.Abp.Modularity;

namespace Volo.Abp.Autofac
{
    public class AbpAutofacModule : AbpModule
    {
    }
}

namespace Volo.Abp.Authorization
{
    public class AbpAuthorizationModule : AbpModule
    {
    }
}

namespace Volo.Abp.Validation
{
    public class AbpValidationModule : AbpModule
    {
    }
}
