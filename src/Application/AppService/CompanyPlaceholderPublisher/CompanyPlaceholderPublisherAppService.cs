/*
 * Combines storing a company template with announcing it. Each method first writes through
 * ICompanyPlaceholderAppService, then publishes an event through
 * ICompanyPlaceholderEventPublisherAppService. Because the write is awaited first, an exception
 * from it stops the method before any event is published.
 */
using System;
using System.Threading.Tasks;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompanyPlaceholderPublisher;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.Messaging;
using ZENVELIX.Common.Placeholders.Company.Application.Messaging;

namespace ZENVELIX.Common.Placeholders.Company.Application.AppService.CompanyPlaceholderPublisher
{
    public class CompanyPlaceholderPublisherAppService : BaseCompanyPlaceholderAppService, ICompanyPlaceholderPublisherAppService
    {
        private readonly ICompanyPlaceholderAppService _placeholderAppSvc;
        private readonly ICompanyPlaceholderEventPublisherAppService _publishAppSvc;

        public CompanyPlaceholderPublisherAppService(
            ICompanyPlaceholderAppService placeholderAppSvc,
            ICompanyPlaceholderEventPublisherAppService publishAppSvc
            )
        {
            _placeholderAppSvc = placeholderAppSvc;
            _publishAppSvc = publishAppSvc;
        }

        /// <summary>
        /// The event carries the caller's input DTO; the DTO returned by CreateAsync is discarded,
        /// so the event reflects the input rather than the stored result.
        /// </summary>
        public async Task CreateCompanyPlaceholderAndPublish (CompanyPlaceholderDto input)
        {
            await _placeholderAppSvc.CreateAsync(input);

            await _publishAppSvc.PublishCreatedCompanyPlh(new CreateCompanyPlaceholderEto
            {
                companyPlaceholderDto = input
            });
        }
        public async Task UpdateCompanyPlaceholderAndPublish (CompanyPlaceholderDto input)
        {
            // MapToUpdateDto narrows the full DTO to the update shape. The event still carries the
            // full input, including the tenant, logo, codes, industry, addresses and separation
            // reasons, which UpdateAsync takes from the stored template instead.
            await _placeholderAppSvc.UpdateAsync(input.MapToUpdateDto());

            await _publishAppSvc.PublishUpdatedCompanyPlh(new UpdateCompanyPlaceholderEto
            {
                companyPlaceholderDto = input
            });
        }
    }
}
