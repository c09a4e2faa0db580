// Stand-in for Volo.Abp.AutoMapper and Volo.Abp.ObjectMapping, which no registry serves here. The
// mapping itself is real AutoMapper, configured from the Profile classes of the context module's
// assembly, once per context type.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using AutoMapper;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
    }

    public class AbpAutoMapperOptions
    {
        public List<Type> MapModules { get; } = new List<Type>();

        /// <summary>
        /// The validate flag is ignored here; in ABP, passing true makes the mapping configuration
        /// be validated.
        /// </summary>
        public void AddMaps<TModule>(bool validate = false)
        {
            MapModules.Add(typeof(TModule));
        }
    }

    public class AutoMapperObjectMapper : ObjectMapping.IObjectMapper
    {
        private static readonly ConcurrentDictionary<Type, AutoMapperObjectMapper> Mappers =
            new ConcurrentDictionary<Type, AutoMapperObjectMapper>();

        private readonly IMapper _mapper;

        private AutoMapperObjectMapper(Type contextType)
        {
            _mapper = new Mapper(new MapperConfiguration(cfg => cfg.AddMaps(contextType.Assembly)));
        }

        public static AutoMapperObjectMapper For(Type contextType) =>
            Mappers.GetOrAdd(contextType, type => new AutoMapperObjectMapper(type));

        public TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpAutoMapperServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            services.AddSingleton<Volo.Abp.ObjectMapping.IObjectMapper>(_ => AutoMapperObjectMapper.For(typeof(TContext)));
            return services;
        }
    }
}
