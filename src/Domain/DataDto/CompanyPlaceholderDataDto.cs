/*
 * Carries a company's full data into CompanyPlaceholderManager, whose create and update methods
 * copy its business fields into a new CompanyPlaceholder. Every property is publicly settable and
 * no collection has a default instance, so any of them may be null; the manager treats a null
 * collection as empty. The IFullAuditedObject members are part of the DTO's shape, but the manager
 * passes none of them to the aggregate.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Auditing;
using ZENVELIX.Common.Enums.Company;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.ProductMasters;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.Domain.DataDto
{
    public class CompanyPlaceholderDataDto : IFullAuditedObject
    {
        public Guid? TenantId { get; set; }
        public string? TenantName { get; set; }
        /// <summary>
        /// Becomes the aggregate's Guid Id. The string CompanyID below is a separate value.
        /// </summary>
        public Guid CompanyId { get; set; }
        public string? Logo { get; set; }
        public Dictionary<string, NameProperty> CompanyName { get; set; }
        public IdMultiLingualNamesDict? ParentCompany { get; set; }
        public CompanyIndustryEnum CompanyIndustry { get; set; }
        public string CompanyTaxID { get; set; }
        public string CompanyID { get; set; }
        public string ShortCode { get; set; }
        public bool SubsidiariesAllowed { get; set; } = false;
        public bool UnitsAllowed { get; set; } = false;
        public int AllowedUnitLevels { get; set; }
        public ICollection<Address> Addresses { get; set; }
        public ICollection<IdMultiLingualNamesDict> WorkLocations { get; set; }
        public ICollection<IdMultiLingualNamesDict> Designations { get; set; }
        public ICollection<Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType> Departments { get; set; }
        public ICollection<Placeholders.Company.Domain.UnitsPlaceholder.UnitPlaceholderType> Units { get; set; }
        public ICollection<IdMultiLingualNamesDict> Roles { get; set; }
        public ICollection<IdMultiLingualNamesDict> EmployementTypes { get; set; }
        public ICollection<SeparationCategoryReasonObject> SeparationCategoryReasons { get; set; }
        public DisplaySettingEntity DisplaySettings { get; set; }
        public LocaleSettingEntity LocaleSettings { get; set; }
        public FinYearEntity FinancialYear { get; set; }

        /// <summary>
        /// CreationTime is a non-nullable DateTime, so a DTO that never sets it carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CreationTime { get; set; }
        public Guid? CreatorId { get; set; }
        public Guid? LastModifierId { get; set; }
        public DateTime? LastModificationTime { get; set; }
        public Guid? DeleterId { get; set; }
        public DateTime? DeletionTime { get; set; }
        public bool IsDeleted { get; set; }
    }
}
