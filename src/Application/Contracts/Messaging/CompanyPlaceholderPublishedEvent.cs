/*
 * Event message whose only member is a settable property holding the full CompanyPlaceholderDto it
 * concerns.
 */
using static ZENVELIX.Common.Objects.Shared.GlobalVariables;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging
{
    public class CompanyPlaceholderPublishedEvent
    {
        
        public CompanyPlaceholderDto CompanyPlaceholder { get; set; }
    }
}
