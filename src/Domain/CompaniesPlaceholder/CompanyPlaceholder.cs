/*
 * Holds one company's setup record as a multi-tenant, fully audited aggregate keyed by a Guid:
 * multi-lingual name, tax and short codes, subsidiary and unit flags, three settings objects, and
 * child lists of addresses, work locations, designations, departments, units, roles, employment
 * types and separation reasons. Both constructors are internal. CompanyPlaceholderManager builds
 * instances by passing the DTO's scalar fields to the full constructor and then filling the
 * collections one item at a time. Each Add method appends to its collection and returns the same
 * instance, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Services;
using Volo.Abp.MongoDB;
using Volo.Abp.MultiTenancy;
using ZENVELIX.Common.Enums.Company;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.ProductMasters;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder
{
    /// <summary>
    /// IMultiTenant lets ABP's multi-tenancy data filter scope queries by TenantId.
    /// FullAuditedAggregateRoot supplies the Id along with creation, modification and soft-delete
    /// audit members.
    /// </summary>
    public sealed class CompanyPlaceholder : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Under ABP multi-tenancy, a null TenantId marks a host-side record rather than a
        /// tenant's.
        /// </summary>
        public Guid? TenantId { get; private set; }
        public string? TenantName { get; private set; }
        public string? Logo { get; private set; }
        public Dictionary<string, NameProperty> CompanyName { get; private set; }
        public IdMultiLingualNamesDict? ParentCompany { get; private set; }
        public CompanyIndustryEnum CompanyIndustry { get; private set; }
        public string CompanyTaxID { get; private set; }
        public string CompanyID { get; private set; }
        public string ShortCode { get; private set; }
        /// <summary>
        /// The false defaults survive only with the parameterless constructor, because the full
        /// constructor always overwrites both flags.
        /// </summary>
        public bool SubsidiariesAllowed { get; private set; } = false;
        public bool UnitsAllowed { get; private set; } = false;
        /// <summary>
        /// Stored as given. Nothing here checks it against UnitsAllowed or against the UnitLevel of
        /// the entries in Units.
        /// </summary>
        public int AllowedUnitLevels { get; private set; }
        /// <summary>
        /// Neither constructor assigns IsPublished, so every new instance starts false, and no
        /// method of this class changes it.
        /// </summary>
        public bool IsPublished { get; private set; }
        /// <summary>
        /// These three settings objects have public setters, and the constructor accepts null for
        /// each, so readers cannot rely on them being set.
        /// </summary>
        public DisplaySettingEntity DisplaySettings { get; set; }
        public LocaleSettingEntity LocaleSettings { get; set; }
        public FinYearEntity FinancialYear { get; set; }
        /// <summary>
        /// Addresses, Roles, EmployementTypes and SeparationCategoryReasons are HashSets, so adding
        /// an item equal to one already held leaves the set unchanged. The Collection-backed lists
        /// below keep duplicates.
        /// </summary>
        public ICollection<Address> Addresses { get; private set; } = new HashSet<Address>();
        public ICollection<IdMultiLingualNamesDict> WorkLocations { get; private set; } = new Collection<IdMultiLingualNamesDict>();
        public ICollection<IdMultiLingualNamesDict> Designations { get; private set; } = new Collection<IdMultiLingualNamesDict>();
        public ICollection<Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType> Departments { get; private set; } = new Collection<Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType>();
        public ICollection<Placeholders.Company.Domain.UnitsPlaceholder.UnitPlaceholderType> Units { get; private set; } = new Collection<Placeholders.Company.Domain.UnitsPlaceholder.UnitPlaceholderType>();
        /// <summary>
        /// Roles and EmployementTypes have public setters and no Add method; CreateAsync and
        /// UpdateCompanyPlaceholderAsync add the input's items to them directly.
        /// </summary>
        public ICollection<IdMultiLingualNamesDict> Roles { get; set; } = new HashSet<IdMultiLingualNamesDict>();
        public ICollection<IdMultiLingualNamesDict> EmployementTypes { get; set; } = new HashSet<IdMultiLingualNamesDict>();
        public ICollection<SeparationCategoryReasonObject> SeparationCategoryReasons { get; set; } = new HashSet<SeparationCategoryReasonObject>();




        /// <summary>
        /// Leaves CompanyName, CompanyTaxID, CompanyID and ShortCode null and every collection
        /// empty.
        /// </summary>
        internal CompanyPlaceholder() { }

        /// <summary>
        /// companyId goes to the base constructor and becomes the aggregate's Id. The dictionary
        /// and settings references are stored as passed, so later changes made by the caller
        /// through them show up here. The collections start empty.
        /// </summary>
        internal CompanyPlaceholder(
            Guid? tenantId,
            string? tenantName,
            Guid companyId,
            string logo,
            Dictionary<string, NameProperty> companyName,
            IdMultiLingualNamesDict? parentCompany,
            CompanyIndustryEnum companyIndustry,
            string companyTaxID,
            string companyID,
            string shortCode,
            bool subsidiariesAllowed,
            bool unitsAllowed,
            int allowedUnitLevels,
            DisplaySettingEntity? displaySettings,
            LocaleSettingEntity? localeSettings,
            FinYearEntity? financialYear) : base(companyId)
        {
            TenantId = tenantId;
            TenantName = tenantName;
            Logo = logo;
            CompanyName = companyName;
            ParentCompany = parentCompany;
            CompanyIndustry = companyIndustry;
            CompanyTaxID = companyTaxID;
            CompanyID = companyID;
            ShortCode = shortCode;
            SubsidiariesAllowed = subsidiariesAllowed;
            UnitsAllowed = unitsAllowed;
            AllowedUnitLevels = allowedUnitLevels;
            DisplaySettings = displaySettings;
            LocaleSettings = localeSettings;
            FinancialYear = financialYear;
        }

        /// <summary>
        /// Checks for neither null nor duplicates, and the Collection keeps both.
        /// </summary>
        public CompanyPlaceholder AddWorkLocation(IdMultiLingualNamesDict workLocation)
        {
            WorkLocations.Add(workLocation);
            return this;
        }

        public CompanyPlaceholder AddDesignation(IdMultiLingualNamesDict designation)
        {
            Designations.Add(designation);
            return this;
        }

        public CompanyPlaceholder AddDepartment(Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType department)
        {
            Departments.Add(department);
            return this;
        }

        public CompanyPlaceholder AddUnit(Placeholders.Company.Domain.UnitsPlaceholder.UnitPlaceholderType unit)
        {
            Units.Add(unit);
            return this;
        }

        /// <summary>
        /// Goes into a HashSet, so a reason equal to one already held is not added again.
        /// </summary>
        public CompanyPlaceholder AddSeparationCategoryReason(SeparationCategoryReasonObject separationCategoryReason)
        {
            SeparationCategoryReasons.Add(separationCategoryReason);
            return this;
        }

        /// <summary>
        /// An address equal to an existing one is dropped by the HashSet, and the same instance is
        /// returned either way.
        /// </summary>
        public CompanyPlaceholder AddAddress(Address address)
        {
            Addresses.Add(address);
            return this;
        }
    }
}
