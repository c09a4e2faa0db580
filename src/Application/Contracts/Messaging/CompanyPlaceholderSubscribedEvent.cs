/*
 * Event message with the same shape as the published event: one settable property holding a full
 * CompanyPlaceholderDto.
 */
using static ZENVELIX.Common.Objects.Shared.GlobalVariables;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging
{
    public class CompanyPlaceholderSubscribedEvent
    {
        
        public CompanyPlaceholderDto CompanyPlaceholder { get; set; }
    }
}
