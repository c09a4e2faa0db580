/*
 * Declares the persistence contract for CompanyPlaceholder entities. Because it extends
 * IRepository<CompanyPlaceholder, Guid>, the generic ABP repository operations are available
 * alongside the named ones declared here. Its method set matches the domain manager, apart from
 * UpsertAsync, which appears only in this contract. Lookups into work locations, designations,
 * departments, units, roles and employment types are keyed by company id, plus a unit id for the
 * unit-scoped ones.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;

/// <summary>
/// The Guid type argument is the entity key type, used by the inherited generic methods.
/// </summary>
public interface ICompanyPlaceholderRepository : IRepository<CompanyPlaceholder, Guid>
{
    /// <summary>
    /// Named distinctly from the inherited InsertAsync, so both exist on the same repository.
    /// </summary>
    Task<CompanyPlaceholder> CreateCompanyPlaceholderAsync(CompanyPlaceholder companyPlaceholder);

    Task<List<CompanyPlaceholder>> GetAllAsync();

    Task<CompanyPlaceholder> GetCompanyPlaceholderAsync(Guid companyId);

    Task DeleteCompanyPlaceholderAsync(Guid companyId);

    Task<CompanyPlaceholder> UpdateCompanyPlaceholderAsync(CompanyPlaceholder companyPlaceholder);

    Task<List<CompanyPlaceholder>> GetUnPublishedPlaceholders();

    Task UpdateAsPublished(Guid companyId);

    /// <summary>
    /// The only contract here that declares an upsert; the manager has no matching member.
    /// </summary>
    Task<CompanyPlaceholder> UpsertAsync(CompanyPlaceholder companyPlaceholder);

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
    /// <summary>
    /// Takes three keys, for the company, the unit and the work location within that unit.
    /// </summary>
    Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId);

    Task<ICollection<DepartmentPlaceholderType>> GetUnitDepartments(Guid companyId, Guid unitId);

    Task<DepartmentPlaceholderType> GetUnitDepartment(Guid companyId, Guid unitId,
        Guid unitDepartmentId);
}
