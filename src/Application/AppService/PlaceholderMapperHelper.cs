/*
 * Each extension call builds a new AutoMapper configuration and mapper, maps once and discards
 * them, so calls share no state. The cost of building the configuration is paid on every call.
 */
using AutoMapper;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DataDto;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.AppService
{
    /// <summary>
    /// Extension helpers that copy a CompanyPlaceholderDto into the create, update or data shapes
    /// by matching property names with AutoMapper; the template's Id becomes their CompanyId.
    /// </summary>
    public static class PlaceholderMapperHelper
    {
        public static CreateCompanyPlaceholderDto MapToCreateDto(this CompanyPlaceholderDto companyPlaceholderDto)
        {
            var mapper = new Mapper(new MapperConfiguration(cfg =>
            {
                // Unit DTOs map to the create/update unit shape by name. UnitPlaceholderTypeDto
                // has no UnitLevel or UnitType, so those keep their defaults.
                cfg.CreateMap<UnitPlaceholderTypeDto, CreateUpdateUnitPlaceholderTypeDto>();
                // ReverseMap creates the CompanyPlaceholderDto-to-create map that Map actually
                // uses. The ForMember follows ReverseMap, so it applies to that reversed
                // direction.
                cfg.CreateMap<CreateCompanyPlaceholderDto, CompanyPlaceholderDto>().ReverseMap()
                    .ForMember(d => d.CompanyId, o => o.MapFrom(s => s.Id));
            }));

            return mapper.Map<CreateCompanyPlaceholderDto>(companyPlaceholderDto);
        }
        public static UpdateCompanyPlaceholderDto MapToUpdateDto(this CompanyPlaceholderDto companyPlaceholderDto)
        {
            var mapper = new Mapper(new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<UnitPlaceholderTypeDto, CreateUpdateUnitPlaceholderTypeDto>();
                // Same arrangement as the create map, targeting the update shape.
                cfg.CreateMap<UpdateCompanyPlaceholderDto, CompanyPlaceholderDto>().ReverseMap()
                    .ForMember(d => d.CompanyId, o => o.MapFrom(s => s.Id));
            }));

            return mapper.Map<UpdateCompanyPlaceholderDto>(companyPlaceholderDto);
        }

        public static CompanyPlaceholderDataDto MapToDataDto(this CompanyPlaceholderDto companyPlaceholderDto)
        {
            var mapper = new Mapper(new MapperConfiguration(cfg =>
            {
                // Here unit and department DTOs map to the domain UnitPlaceholderType and
                // DepartmentPlaceholderType, in both directions.
                cfg.CreateMap<UnitPlaceholderTypeDto, UnitPlaceholderType>().ReverseMap();
                cfg.CreateMap<DepartmentPlaceholderTypeDto, DepartmentPlaceholderType>().ReverseMap();
                cfg.CreateMap<CompanyPlaceholderDataDto, CompanyPlaceholderDto>().ReverseMap()
                    .ForMember(d => d.CompanyId, o => o.MapFrom(s => s.Id));
            }));
            
            return mapper.Map<CompanyPlaceholderDataDto>(companyPlaceholderDto);
        }
    }
}
