/*
 * Declares the AutoMapper maps between the company, department and unit placeholder entities and
 * their DTOs, which the application module picks up through AddMaps. Most maps run both ways
 * through ReverseMap; the update input to data object map runs one way only.
 */
using AutoMapper;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DataDto;

namespace ZENVELIX.Common.Placeholders.Company.Application;

public class ApplicationAutoMapperProfile : Profile
{
    public ApplicationAutoMapperProfile()
    {

         CreateMap<DepartmentPlaceholderType, DepartmentPlaceholderTypeDto>().ReverseMap();

         CreateMap<UnitPlaceholderType, UnitPlaceholderTypeDto>().ReverseMap();

         // The update input's units and values feed the manager's data object; its Guid CompanyId
         // must not also fill the string CompanyID, which names match regardless of case.
         CreateMap<CreateUpdateUnitPlaceholderTypeDto, UnitPlaceholderType>();
         CreateMap<UpdateCompanyPlaceholderDto, CompanyPlaceholderDataDto>()
             .ForMember(d => d.CompanyID, o => o.Ignore());

         // Create, update and plain DTOs all map to the same entity. Because the module adds maps
         // with validation off, an entity member a DTO lacks is simply left unmapped rather than
         // reported.
         CreateMap<CreateCompanyPlaceholderDto,CompanyPlaceholder>().ReverseMap();
         CreateMap<UpdateCompanyPlaceholderDto,CompanyPlaceholder>().ReverseMap();
         CreateMap<CompanyPlaceholderDto,CompanyPlaceholder>().ReverseMap();

    }
}
