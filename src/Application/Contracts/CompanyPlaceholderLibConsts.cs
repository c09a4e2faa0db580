/*
 * Names for this library's remote service and module; both hold the same string.
 */
namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts
{
    public class CompanyPlaceholderLibConsts
    {
        public const string RemoteServiceName = "CompanyPlaceholderLib";

        public const string ModuleName = "CompanyPlaceholderLib";
    }
}
