/*
 * Builds CompanyPlaceholder aggregates from CompanyPlaceholderDataDto and hands every read and
 * write to ICompanyPlaceholderRepository. The two DTO methods share one construction path. Scalar
 * fields go to the internal constructor, then each non-null input collection is copied in item by
 * item: through the Add methods where they exist, and directly into Roles and EmployementTypes
 * otherwise. CreateAsync inserts the result and UpdateCompanyPlaceholderAsync updates with it.
 * Every other method passes its arguments through unchanged and returns what the repository
 * returns, so behaviour for unknown ids is decided there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.ProductMasters;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Domain.DataDto;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder
{
    public class CompanyPlaceholderManager : DomainService, ICompanyPlaceholderManager
    {
        private readonly ICompanyPlaceholderRepository _companyPlaceholderRepository;

        public CompanyPlaceholderManager(ICompanyPlaceholderRepository companyPlaceholderRepository)
        {
            _companyPlaceholderRepository = companyPlaceholderRepository;
        }

        /// <summary>
        /// Sends an already built aggregate to the repository's UpsertAsync, while the DTO overload
        /// below calls InsertAsync.
        /// </summary>
        public async Task<CompanyPlaceholder> CreateAsync(CompanyPlaceholder companyPlaceholder)
        {
            return await _companyPlaceholderRepository.UpsertAsync(companyPlaceholder);
        }

        public async Task<CompanyPlaceholder> CreateAsync(CompanyPlaceholderDataDto input)
        {
            // The Guid input.CompanyId becomes the aggregate Id, while input.CompanyID is a
            // separate string field; the two names differ only in case.
            var companyPlaceholder = new CompanyPlaceholder(input.TenantId, input.TenantName, input.CompanyId, input.Logo, input.CompanyName,
                input.ParentCompany, input.CompanyIndustry, input.CompanyTaxID, input.CompanyID, input.ShortCode,
                input.SubsidiariesAllowed, input.UnitsAllowed, input.AllowedUnitLevels,
                input.DisplaySettings, input.LocaleSettings, input.FinancialYear);

            // The null-conditional skips a missing input collection and leaves the aggregate's
            // list empty, and ToList gives a List so ForEach can be used. Example: with two
            // WorkLocations and null Designations, the aggregate gets two work locations and no
            // designations.
            input.WorkLocations?.ToList().ForEach(x => companyPlaceholder.AddWorkLocation(x));
            input.Designations?.ToList().ForEach(x => companyPlaceholder.AddDesignation(x));
            input.Departments?.ToList().ForEach(x => companyPlaceholder.AddDepartment(x));
            input.Units?.ToList().ForEach(x => companyPlaceholder.AddUnit(x));
            input.SeparationCategoryReasons?.ToList().ForEach(x => companyPlaceholder.AddSeparationCategoryReason(x));
            input.Addresses?.ToList().ForEach(x => companyPlaceholder.AddAddress(x));
            // Roles and EmployementTypes are HashSets, so input items that compare equal collapse
            // to one entry here.
            input.Roles?.ToList().ForEach(x => companyPlaceholder.Roles.Add(x));
            input.EmployementTypes?.ToList().ForEach(x => companyPlaceholder.EmployementTypes.Add(x));
            return await _companyPlaceholderRepository.InsertAsync(companyPlaceholder);
        }

        /// <summary>
        /// Builds a fresh aggregate instead of loading the stored one, so the update writes only
        /// what the DTO holds: a null collection becomes empty.
        /// </summary>
        public async Task<CompanyPlaceholder> UpdateCompanyPlaceholderAsync(CompanyPlaceholderDataDto input)
        {
            // Same construction as CreateAsync, with input.CompanyId deciding which stored record
            // is targeted. The DTO's audit members, such as CreationTime, are not passed in, and
            // the new instance's IsPublished starts false.
            var companyPlaceholder = new CompanyPlaceholder(input.TenantId, input.TenantName, input.CompanyId, input.Logo, input.CompanyName,
                input.ParentCompany, input.CompanyIndustry, input.CompanyTaxID, input.CompanyID, input.ShortCode,
                input.SubsidiariesAllowed, input.UnitsAllowed, input.AllowedUnitLevels,
                input.DisplaySettings, input.LocaleSettings, input.FinancialYear);

            input.WorkLocations?.ToList().ForEach(x => companyPlaceholder.AddWorkLocation(x));
            input.Designations?.ToList().ForEach(x => companyPlaceholder.AddDesignation(x));
            input.Departments?.ToList().ForEach(x => companyPlaceholder.AddDepartment(x));
            input.Units?.ToList().ForEach(x => companyPlaceholder.AddUnit(x));
            input.SeparationCategoryReasons?.ToList().ForEach(x => companyPlaceholder.AddSeparationCategoryReason(x));
            input.Addresses?.ToList().ForEach(x => companyPlaceholder.AddAddress(x));
            input.Roles?.ToList().ForEach(x => companyPlaceholder.Roles.Add(x));
            input.EmployementTypes?.ToList().ForEach(x => companyPlaceholder.EmployementTypes.Add(x));
            return await _companyPlaceholderRepository.UpdateAsync(companyPlaceholder);
        }

        /// <summary>
        /// Deletes by the aggregate's Guid Id, which comes from input.CompanyId, not from the
        /// string CompanyID.
        /// </summary>
        public async Task DeleteCompanyPlaceholderAsync(Guid companyId)
        {
            await _companyPlaceholderRepository.DeleteAsync(companyId);
        }

        public async Task<List<CompanyPlaceholder>> GetAllAsync()
        {
            return await _companyPlaceholderRepository.GetAllAsync();
        }

        public async Task<CompanyPlaceholder> GetCompanyPlaceholderAsync(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetCompanyPlaceholderAsync(companyId);
        }

        /// <summary>
        /// CompanyPlaceholder has no method that sets IsPublished, so the published state is read
        /// and changed only through these two repository calls.
        /// </summary>
        public async Task<List<CompanyPlaceholder>> GetUnPublishedPlaceholders()
        {
            return await _companyPlaceholderRepository.GetUnPublishedPlaceholders();
        }

        public async Task UpdateAsPublished(Guid companyId)
        {
            await _companyPlaceholderRepository.UpdateAsPublished(companyId);
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetWorkLocations(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetWorkLocations(companyId);
        }

        /// <summary>
        /// Single-item lookups take the company Id first and the child's Guid second. What comes
        /// back when either is unknown is left to the repository.
        /// </summary>
        public async Task<IdMultiLingualNamesDict> GetWorkLocation(Guid companyId, Guid workLocationId)
        {
            return await _companyPlaceholderRepository.GetWorkLocation(companyId, workLocationId);
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetDesignations(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetDesignations(companyId);
        }

        public async Task<IdMultiLingualNamesDict> GetDesignation(Guid companyId, Guid designationId)
        {
            return await _companyPlaceholderRepository.GetDesignation(companyId, designationId);
        }

        public async Task<ICollection<DepartmentPlaceholderType>> GetDepartments(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetDepartments(companyId);
        }

        public async Task<DepartmentPlaceholderType> GetDepartment(Guid companyId, Guid departmentId)
        {
            return await _companyPlaceholderRepository.GetDepartment(companyId, departmentId);
        }

        /// <summary>
        /// Returns a List where GetDepartments returns an ICollection. Matching on leadUserId
        /// happens in the repository.
        /// </summary>
        public async Task<List<DepartmentPlaceholderType>> GetDepartmentsByLeadUserId(Guid companyId, Guid leadUserId)
        {
            return await _companyPlaceholderRepository.GetDepartmentsByLeadUserId(companyId, leadUserId);
        }

        public async Task<ICollection<UnitPlaceholderType>> GetUnits(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetUnits(companyId);
        }

        public async Task<UnitPlaceholderType> GetUnit(Guid companyId, Guid unitId)
        {
            return await _companyPlaceholderRepository.GetUnit(companyId, unitId);
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetRoles(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetRoles(companyId);
        }

        public async Task<IdMultiLingualNamesDict> GetRole(Guid companyId, Guid roleId)
        {
            return await _companyPlaceholderRepository.GetRole(companyId, roleId);
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypes(Guid companyId)
        {
            return await _companyPlaceholderRepository.GetEmployementTypes(companyId);
        }

        public async Task<IdMultiLingualNamesDict> GetEmployementType(Guid companyId, Guid employementTypeId)
        {
            return await _companyPlaceholderRepository.GetEmployementType(companyId, employementTypeId);
        }

        /// <summary>
        /// Unit-scoped lookups take the company Id, then the unit Id, then the child Id for single
        /// items, in that order.
        /// </summary>
        public async Task<ICollection<IdMultiLingualNamesDict>> GetUnitWorkLocations(Guid companyId, Guid unitId)
        {
            return await _companyPlaceholderRepository.GetUnitWorkLocations(companyId, unitId);
        }

        public async Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId)
        {
            return await _companyPlaceholderRepository.GetUnitWorkLocation(companyId, unitId, unitWorkLocationId);
        }

        public async Task<ICollection<DepartmentPlaceholderType>> GetUnitDepartments(Guid companyId, Guid unitId)
        {
            return await _companyPlaceholderRepository.GetUnitDepartments(companyId, unitId);
        }

        public async Task<DepartmentPlaceholderType> GetUnitDepartment(Guid companyId, Guid unitId, Guid unitDepartmentId)
        {
            return await _companyPlaceholderRepository.GetUnitDepartment(companyId, unitId, unitDepartmentId);
        }
    }
}
