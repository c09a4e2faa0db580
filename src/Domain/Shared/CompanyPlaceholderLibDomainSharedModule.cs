using ZENVELIX.Common.Placeholders.Company.Domain.Shared.Localization;
using Volo.Abp.VirtualFileSystem;
using Volo.Abp.Modularity;
using Volo.Abp.Localization;
using Volo.Abp.Localization.ExceptionHandling;
using Volo.Abp.Validation;
using Volo.Abp.Validation.Localization;

namespace ZENVELIX.Common.Placeholders.Company.Domain.Shared;


/// <summary>
/// Validation is a dependency so its localization resource exists before this module adds it as a
/// base type below.
/// </summary>
[DependsOn(typeof(AbpValidationModule))]
public class CompanyPlaceholderLibDomainSharedModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            // Embeds this assembly's files so the localization JSON shipped inside the library can
            // be found at runtime.
            options.FileSets.AddEmbedded<CompanyPlaceholderLibDomainSharedModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            // English is the default culture; the texts come from the embedded JSON files, and keys
            // missing there fall back to the validation resource's texts.
            options.Resources
                .Add<CompanyPlaceholderLibResource>("en")
                .AddBaseTypes(typeof(AbpValidationResource))
                .AddVirtualJson("/Localization/CompanyPlaceholderLib");
        });




        Configure<AbpExceptionLocalizationOptions>(options =>
        {
            // Error codes starting with "ZENVELIX" are looked up in this library's resource when
            // exceptions are localized.
            options.MapCodeNamespace("ZENVELIX", typeof(CompanyPlaceholderLibResource));
        });


    }
}
