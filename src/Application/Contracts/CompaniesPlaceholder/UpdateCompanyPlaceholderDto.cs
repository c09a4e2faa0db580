/*
 * Defines the input used to update a company placeholder. Its members are the same as the create
 * input's, except that it has no TenantId or TenantName. It also implements IFullAuditedObject and
 * leaves every collection uninitialised, so unset lists arrive as null.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Auditing;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;

public class UpdateCompanyPlaceholderDto : IFullAuditedObject
{
    #region Organization Details

    /// <summary>
    /// The company key is carried in the body, since the update input has no inherited Id.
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
    /// These members satisfy IFullAuditedObject, as in the create input.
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
