/*
 * Defines the read model of a company placeholder: tenant identity, organisation details,
 * addresses, locale and financial-year settings, and the seed lists (work locations, designations,
 * departments, units, roles, employment types and separation reasons) kept with it. The app
 * service and publisher interfaces return and accept this type, and both event contracts carry it
 * as their payload, so it is the shape that leaves the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Volo.Abp.Application.Dtos;
using ZENVELIX.Common.Enums.Company;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.ProductMasters;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

/// <summary>
/// Inheriting FullAuditedEntityDto&lt;Guid&gt; supplies the Id and the creation, modification and
/// deletion audit fields, so the class does not declare them itself.
/// </summary>
public class CompanyPlaceholderDto : FullAuditedEntityDto<Guid>
{
    #region Tenant Details

    public Guid? TenantId { get; set; }

    public string TenantName { get; set; } 

    public string Logo { get; set; }

    #endregion

    #region Organisation Details

    /// <summary>
    /// One NameProperty per string key, which allows a multi-part name per key.
    /// </summary>
    public Dictionary<string, NameProperty> CompanyName { get; set; }

    public IdMultiLingualNamesDict ParentCompany { get; set; }

    public CompanyIndustryEnum CompanyIndustry { get; set; }

    public string CompanyTaxID { get; set; }

    public string CompanyID { get; set; }

    public string ShortCode { get; set; }

    public bool SubsidiariesAllowed { get; set; }

    public bool UnitsAllowed { get; set; }

    public int AllowedUnitLevels { get; set; }

    #endregion

    #region Addresses

    /// <summary>
    /// Starts as an empty HashSet, so a reader never sees null unless a caller assigns it. Adding
    /// an Address equal to one already present is ignored.
    /// </summary>
    public ICollection<Address> Addresses { get; set; } = new HashSet<Address>();

    #endregion

    #region Locale Settings

    public DisplaySettingEntity DisplaySettings { get; set; }

    public LocaleSettingEntity LocaleSettings { get; set; }

    public FinYearEntity FinancialYear { get; set; }

    #endregion

    #region Work Locations

    /// <summary>
    /// Collection keeps insertion order and allows duplicates. Roles, EmployementTypes and
    /// SeparationCategoryReasons use HashSet instead.
    /// </summary>
    public ICollection<IdMultiLingualNamesDict> WorkLocations { get; set; } =
        new Collection<IdMultiLingualNamesDict>();

    #endregion

    #region Designations

    public ICollection<IdMultiLingualNamesDict> Designations { get; set; } = new Collection<IdMultiLingualNamesDict>();

    #endregion

    #region Departments

    public ICollection<DepartmentPlaceholderTypeDto> Departments { get; set; } =
        new Collection<DepartmentPlaceholderTypeDto>();

    #endregion

    #region Company Unit Details Sample

    /// <summary>
    /// Units are read as UnitPlaceholderTypeDto, while the create and update inputs carry
    /// CreateUpdateUnitPlaceholderTypeDto.
    /// </summary>
    public ICollection<UnitPlaceholderTypeDto> Units { get; set; } = new Collection<UnitPlaceholderTypeDto>();

    #endregion

    #region Roles

    public ICollection<IdMultiLingualNamesDict> Roles { get; set; } = new HashSet<IdMultiLingualNamesDict>();

    #endregion

    #region Employment Type

    public ICollection<IdMultiLingualNamesDict> EmployementTypes { get; set; } = new HashSet<IdMultiLingualNamesDict>();

    #endregion

    #region Separation Category reasons

    public ICollection<SeparationCategoryReasonObject> SeparationCategoryReasons { get; set; } =
        new HashSet<SeparationCategoryReasonObject>();

    #endregion
}
