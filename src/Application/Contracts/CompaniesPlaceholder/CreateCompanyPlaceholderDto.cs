/*
 * Defines the input used to create a company placeholder. It carries the tenant, organisation,
 * seed-list and locale sections of the read model, but no addresses, logo, industry, tax or short
 * codes, and no separation reasons. It implements IFullAuditedObject itself rather than inheriting
 * an entity DTO, so the audit fields are declared here. Unlike the read model, none of its
 * collections are initialised, so any list the caller leaves unset stays null.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Auditing;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

/// <summary>
/// IFullAuditedObject requires the creation, modification and soft-delete members listed under
/// Audit fields.
/// </summary>
public class CreateCompanyPlaceholderDto : IFullAuditedObject
{
    #region Tenant Details

    public Guid? TenantId { get; set; }

    public string TenantName { get; set; }

    #endregion

    #region Organization Details

    /// <summary>
    /// The company key is a plain property here, whereas the read model takes its key from the
    /// inherited Id.
    /// </summary>
    public Guid CompanyId { get; set; }

    public Dictionary<string, NameProperty> CompanyName { get; set; }

    public IdMultiLingualNamesDict ParentCompany { get; set; }

    public bool SubsidiariesAllowed { get; set; }

    public bool UnitsAllowed { get; set; }

    public int AllowedUnitLevels { get; set; }

    #endregion

    #region Work Locations

    public ICollection<IdMultiLingualNamesDict> WorkLocations { get; set; }

    #endregion

    #region Designations

    public ICollection<IdMultiLingualNamesDict> Designations { get; set; }

    #endregion

    #region Departments

    public ICollection<DepartmentPlaceholderTypeDto> Departments { get; set; }

    #endregion

    #region Company Unit Details Sample

    /// <summary>
    /// Units use the create/update unit shape, not the read-side UnitPlaceholderTypeDto.
    /// </summary>
    public ICollection<CreateUpdateUnitPlaceholderTypeDto> Units { get; set; }

    #endregion

    #region Roles

    public ICollection<IdMultiLingualNamesDict> Roles { get; set; }

    #endregion

    #region Employment Type

    public ICollection<IdMultiLingualNamesDict> EmployementTypes { get; set; }

    #endregion

    #region Locale Settings

    public DisplaySettingEntity DisplaySettings { get; set; }

    public LocaleSettingEntity LocaleSettings { get; set; }

    public FinYearEntity FinancialYear { get; set; }

    #endregion

    #region Audit fields

    /// <summary>
    /// These seven members satisfy IFullAuditedObject; the type sets no values for them.
    /// </summary>
    public DateTime CreationTime { get; set; }
    public Guid? CreatorId { get; set; }
    public Guid? LastModifierId { get; set; }
    public DateTime? LastModificationTime { get; set; }
    public Guid? DeleterId { get; set; }
    public DateTime? DeletionTime { get; set; }
    public bool IsDeleted { get; set; }

    #endregion
}
