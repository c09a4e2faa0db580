/*
 * Declares the application-layer contract for company placeholders. It covers create, read,
 * update, delete and publish-state handling for whole companies, plus lookups into the seed lists
 * stored on a company: work locations, designations, departments, units, roles, employment types,
 * and the work locations and departments under one unit. It exchanges the DTOs from the contracts
 * namespaces, while the domain manager exchanges entity types.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts;

public interface ICompanyPlaceholderAppService : IApplicationService
{
    /// <summary>
    /// This is the only synchronous member; it takes no input and returns a read-model DTO.
    /// </summary>
    public CompanyPlaceholderDto testConversion();

    /// <summary>
    /// Creation takes the full read-model DTO, while UpdateAsync takes the narrower update input.
    /// </summary>
    Task<CompanyPlaceholderDto> CreateAsync(CompanyPlaceholderDto input);

    Task<CompanyPlaceholderDto> GetCompanyPlaceholderAsync(Guid companyId);
    /// <summary>
    /// Together with UpdateAsPublished, this lets a caller list the placeholders not yet published
    /// and mark each one as published by company id.
    /// </summary>
    Task<List<CompanyPlaceholderDto>> GetUnPublishedPlaceholders();
    Task DeleteCompanyPlaceholderAsync(Guid companyId);

    Task<CompanyPlaceholderDto> UpdateAsync(UpdateCompanyPlaceholderDto input);

    Task UpdateAsPublished(Guid companyId);

    Task<List<CompanyPlaceholderDto>> GetAllAsync();

    // department, location and designations seed operations API

    Task<ICollection<IdMultiLingualNamesDict>> GetWorkLocations(Guid companyId);
    Task<IdMultiLingualNamesDict> GetWorkLocation(Guid companyId, Guid workLocationId);

    Task<ICollection<IdMultiLingualNamesDict>> GetDesignations(Guid companyId);
    Task<IdMultiLingualNamesDict> GetDesignation(Guid companyId, Guid designationId);


    Task<ICollection<DepartmentPlaceholderTypeDto>> GetDepartments(Guid companyId);
    Task<DepartmentPlaceholderTypeDto> GetDepartment(Guid companyId, Guid departmentId);

    /// <summary>
    /// Returns a List, unlike the other collection lookups, which return ICollection.
    /// </summary>
    Task<List<DepartmentPlaceholderTypeDto>> GetDepartmentsByLeadUserId(Guid companyId, Guid leadUserId);


    // Units under a Company related operations

    Task<ICollection<UnitPlaceholderTypeDto>> GetUnits(Guid companyId);

    Task<UnitPlaceholderTypeDto> GetUnit(Guid companyId, Guid unitId);


    Task<ICollection<IdMultiLingualNamesDict>> GetRoles(Guid companyId);
    Task<IdMultiLingualNamesDict> GetRole(Guid companyId, Guid roleId);


    Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypes(Guid companyId);
    Task<IdMultiLingualNamesDict> GetEmployementType(Guid companyId, Guid employementTypeId);


    /// <summary>
    /// Unit-scoped lookups need both the company and the unit key, because units are stored inside
    /// the company placeholder.
    /// </summary>
    Task<ICollection<IdMultiLingualNamesDict>> GetUnitWorkLocations(Guid companyId, Guid unitId);
    Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId);

    Task<ICollection<DepartmentPlaceholderTypeDto>> GetUnitDepartments(Guid companyId, Guid unitId);
    Task<DepartmentPlaceholderTypeDto> GetUnitDepartment(Guid companyId, Guid unitId, Guid unitDepartmentId);
}
