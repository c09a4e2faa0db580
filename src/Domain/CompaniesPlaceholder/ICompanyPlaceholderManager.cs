/*
 * Declares the domain-service contract for company placeholders. It mirrors the application
 * service, but works in entity types: CompanyPlaceholder, DepartmentPlaceholderType and
 * UnitPlaceholderType. The seed-list and unit lookups match the app service one for one, and the
 * repository exposes the same names, so a call can pass straight through each layer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Domain.DataDto;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;

public interface ICompanyPlaceholderManager
{
    /// <summary>
    /// Creation takes either a CompanyPlaceholderDataDto or an already built CompanyPlaceholder
    /// entity.
    /// </summary>
    Task<CompanyPlaceholder> CreateAsync(CompanyPlaceholderDataDto input);

    Task<CompanyPlaceholder> CreateAsync(CompanyPlaceholder input);

    Task<CompanyPlaceholder> GetCompanyPlaceholderAsync(Guid companyId);

    Task DeleteCompanyPlaceholderAsync(Guid companyId);

    /// <summary>
    /// Update takes the data DTO and returns the resulting entity, whereas the app service update
    /// takes the update input.
    /// </summary>
    Task<CompanyPlaceholder> UpdateCompanyPlaceholderAsync(CompanyPlaceholderDataDto input);

    Task<List<CompanyPlaceholder>> GetUnPublishedPlaceholders();

    /// <summary>
    /// Pairs with GetUnPublishedPlaceholders to move a placeholder into the published state by
    /// company id.
    /// </summary>
    Task UpdateAsPublished(Guid companyId);

    Task<List<CompanyPlaceholder>> GetAllAsync();

    // department, location and designations seed operations API

    Task<ICollection<IdMultiLingualNamesDict>> GetWorkLocations(Guid companyId);
    Task<IdMultiLingualNamesDict> GetWorkLocation(Guid companyId, Guid workLocationId);

    Task<ICollection<IdMultiLingualNamesDict>> GetDesignations(Guid companyId);
    Task<IdMultiLingualNamesDict> GetDesignation(Guid companyId, Guid designationId);

    Task<ICollection<DepartmentPlaceholderType>> GetDepartments(Guid companyId);
    Task<DepartmentPlaceholderType> GetDepartment(Guid companyId, Guid departmentId);
    /// <summary>
    /// Returns a List, unlike the other collection lookups.
    /// </summary>
    Task<List<DepartmentPlaceholderType>> GetDepartmentsByLeadUserId(Guid companyId, Guid leadUserId);

    // Units under a Company related operations

    Task<ICollection<UnitPlaceholderType>> GetUnits(Guid companyId);
    Task<UnitPlaceholderType> GetUnit(Guid companyId, Guid unitId);

    Task<ICollection<IdMultiLingualNamesDict>> GetRoles(Guid companyId);
    Task<IdMultiLingualNamesDict> GetRole(Guid companyId, Guid roleId);

    Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypes(Guid companyId);
    Task<IdMultiLingualNamesDict> GetEmployementType(Guid companyId, Guid employementTypeId);

    Task<ICollection<IdMultiLingualNamesDict>> GetUnitWorkLocations(Guid companyId, Guid unitId);
    Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId);

    Task<ICollection<DepartmentPlaceholderType>> GetUnitDepartments(Guid companyId, Guid unitId);

    /// <summary>
    /// Needs the company, unit and department keys together, because a unit's departments sit
    /// inside a unit inside a company.
    /// </summary>
    Task<DepartmentPlaceholderType> GetUnitDepartment(Guid companyId, Guid unitId,
        Guid unitDepartmentId);
}
