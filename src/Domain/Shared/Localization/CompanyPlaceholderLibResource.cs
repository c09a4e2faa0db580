/*
 * Marker type that names the CompanyPlaceholderLib localization resource; it has no members.
 */
using Volo.Abp.Localization;

namespace ZENVELIX.Common.Placeholders.Company.Domain.Shared.Localization;

[LocalizationResourceName("CompanyPlaceholderLib")]
public class CompanyPlaceholderLibResource
{

}
