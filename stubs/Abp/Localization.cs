// Stand-in for the options of Volo.Abp.Localization, Volo.Abp.VirtualFileSystem, the validation
// resource of Volo.Abp.Validation and the resource of Volo.Abp.UI, which no registry serves here.
// They hold what the modules configure; no texts are looked up through them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Volo.Abp.Localization
{
    [AttributeUsage(AttributeTargets.Class)]
    public class LocalizationResourceNameAttribute : Attribute
    {
        public string Name { get; }

        public LocalizationResourceNameAttribute(string name)
        {
            Name = name;
        }
    }

    public class LocalizationResource
    {
        public Type ResourceType { get; }
        public string DefaultCultureName { get; }
        public List<Type> BaseResourceTypes { get; } = new List<Type>();
        public List<string> VirtualJsonPaths { get; } = new List<string>();

        public LocalizationResource(Type resourceType, string defaultCultureName)
        {
            ResourceType = resourceType;
            DefaultCultureName = defaultCultureName;
        }

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }

        public LocalizationResource AddVirtualJson(string virtualPath)
        {
            VirtualJsonPaths.Add(virtualPath);
            return this;
        }
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCultureName = null)
        {
            var resource = new LocalizationResource(typeof(TResource), defaultCultureName);
            // Adding the same resource type twice replaces the earlier entry here; ABP's
            // dictionary throws for a resource that was already added.
            this[typeof(TResource)] = resource;
            return resource;
        }

        public LocalizationResource Get<TResource>() => this[typeof(TResource)];
    }

    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new LocalizationResourceDictionary();
    }
}

namespace Volo.Abp.Localization.ExceptionHandling
{
    public class AbpExceptionLocalizationOptions
    {
        public Dictionary<string, Type> ErrorCodeNamespaceMappings { get; } = new Dictionary<string, Type>();

        public void MapCodeNamespace(string errorCodeNamespace, Type type)
        {
            ErrorCodeNamespaceMappings[errorCodeNamespace] = type;
        }
    }
}

namespace Volo.Abp.VirtualFileSystem
{
    public class VirtualFileSetList : List<Assembly>
    {
        public void AddEmbedded<T>() => Add(typeof(T).Assembly);
    }

    public class AbpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new VirtualFileSetList();
    }
}

namespace Volo.Abp.Validation.Localization
{
    [Volo.Abp.Localization.LocalizationResourceName("AbpValidation")]
    public class AbpValidationResource
    {
    }
}

namespace Localization.Resources.AbpUi
{
    [Volo.Abp.Localization.LocalizationResourceName("AbpUi")]
    public class AbpUiResource
    {
    }
}
