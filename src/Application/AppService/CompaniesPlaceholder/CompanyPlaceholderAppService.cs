/*
 * Application service that turns company template DTOs into domain CompanyPlaceholder objects and
 * back, handing every stored read and write to the injected ICompanyPlaceholderManager. Writes
 * build the domain shape here. CreateAsync copies each nested collection from the DTO into a new
 * entity, and UpdateAsync merges the update DTO with fields read from the stored template before
 * passing it on. Reads fetch from the manager. Where the manager returns domain types, they are
 * converted with ObjectMapper; lookups that already return IdMultiLingualNamesDict are passed
 * straight through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.ProductMasters;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.DataDto;
using ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.AppService.CompaniesPlaceholder
{
    /// <summary>
    /// Because it implements ITransientDependency, ABP's container registers it and creates a new
    /// instance for each resolution. The ObjectMapper used throughout is inherited rather than
    /// injected here.
    /// </summary>
    public class CompanyPlaceholderAppService : BaseCompanyPlaceholderAppService, ICompanyPlaceholderAppService, ITransientDependency
    {
        /// <summary>
        /// The only dependency; every method except testConversion goes through it.
        /// </summary>
        private readonly ICompanyPlaceholderManager _companyPlaceholderManager;

        public CompanyPlaceholderAppService(ICompanyPlaceholderManager companyPlaceholderManager)
        {
            _companyPlaceholderManager = companyPlaceholderManager;
        }

        /// <summary>
        /// Maps a freshly constructed, empty CompanyPlaceholder to its DTO without calling the
        /// manager, so it only exercises the object-mapping setup.
        /// </summary>
        public CompanyPlaceholderDto testConversion() 
        {
            CompanyPlaceholder model = new CompanyPlaceholder();
            return ObjectMapper.Map<CompanyPlaceholder, CompanyPlaceholderDto>(model);
        }

        /// <summary>
        /// Builds the domain entity from the DTO, keeping the caller's Id, and hands it to the
        /// manager. It returns the mapping of what the manager gives back, not the input.
        /// </summary>
        public async Task<CompanyPlaceholderDto> CreateAsync(CompanyPlaceholderDto input)
        {
            // Scalar and settings fields go through the constructor. The list-valued fields
            // (locations, designations, departments, units, roles, employment types, separation
            // reasons, addresses) are added after construction, below.
            CompanyPlaceholder companyPlaceholder = new CompanyPlaceholder(
                input.TenantId,
                input.TenantName,
                input.Id,
                input.Logo,
                input.CompanyName,
                input.ParentCompany,
                input.CompanyIndustry,
                input.CompanyTaxID,
                input.CompanyID,
                input.ShortCode,
                input.SubsidiariesAllowed,
                input.UnitsAllowed,
                input.AllowedUnitLevels,
                input.DisplaySettings,
                input.LocaleSettings,
                input.FinancialYear);

            // A null list gives null > 0, which is false, so both null and empty collections are
            // skipped. The same guard is used for the other company-level lists.
            if (input.WorkLocations?.Count > 0) 
            {
                // ToList takes a snapshot of the input before ForEach. Entries are added as they
                // are, with no conversion.
                input.WorkLocations.ToList().ForEach(x => companyPlaceholder.WorkLocations.Add(x));
            }

            if (input.Designations?.Count > 0)
            {
                input.Designations.ToList().ForEach(x => companyPlaceholder.Designations.Add(x));
            }

            if (input.Departments?.Count > 0)
            {

                // Departments differ from the other lists: each DTO is rebuilt as a
                // DepartmentPlaceholderType from these eight fields, so only these eight values
                // are carried over.
                input.Departments.ToList().ForEach(x => companyPlaceholder.Departments.Add(new DepartmentPlaceholderType(
                    x.Id, 
                    x.DepartmentName, 
                    x.DepartmentDescription,
                    x.DepartmentLogo,
                    x.ParentDepartment,
                    x.DepartmentLead,
                    x.IsActive, 
                    x.MailAlias))); 
            }

            if (input.Units?.Count > 0)
            {
                // Units are first built in a local list. They are attached with AddUnit only after
                // every unit, including its nested locations and departments, is complete.
                var unitsModels = new List<UnitPlaceholderType>();

                foreach (UnitPlaceholderTypeDto unit in input.Units)
                {
                    // Only Id, UnitName and ParentUnit go through the constructor; nested
                    // collections are added through the unit's own Add methods.
                    UnitPlaceholderType unitPlaceholderType = new UnitPlaceholderType(unit.Id,unit.UnitName, unit.ParentUnit);

                    // The null-conditional means a unit with no UnitWorkLocations list gets none
                    // added instead of throwing; an empty list simply adds nothing.
                    unit.UnitWorkLocations?.ToList().ForEach(x => unitPlaceholderType.AddUnitWorkLocations(x));

                    // Unit departments get the same eight-field conversion as company-level
                    // departments.
                    unit.UnitDepartments?.ToList().ForEach(x => unitPlaceholderType.AddUnitDepartments(new DepartmentPlaceholderType(
                        x.Id,
                        x.DepartmentName,
                        x.DepartmentDescription,
                        x.DepartmentLogo,
                        x.ParentDepartment,
                        x.DepartmentLead,
                        x.IsActive,
                        x.MailAlias)));
                    
                    unitsModels.Add(unitPlaceholderType);
                }

                unitsModels.ForEach(x => companyPlaceholder.AddUnit(x));
            }

            if (input.Roles?.Count > 0)
            {
                input.Roles.ToList().ForEach(x => companyPlaceholder.Roles.Add(x));
            }

            if (input.EmployementTypes?.Count > 0)
            {
                input.EmployementTypes.ToList().ForEach(x => companyPlaceholder.EmployementTypes.Add(x));
            }

            if (input.SeparationCategoryReasons?.Count > 0)
            {
                input.SeparationCategoryReasons.ToList().ForEach(x => companyPlaceholder.SeparationCategoryReasons.Add(x));
            }

            // Addresses go through AddAddress rather than direct list access, and a null list is
            // skipped by the null-conditional.
            input.Addresses?.ToList().ForEach(x => companyPlaceholder.AddAddress(x));


            // The entity is handed to the manager only here, after every collection has been
            // filled in.
            var model = await _companyPlaceholderManager.CreateAsync(companyPlaceholder);

            return ObjectMapper.Map<CompanyPlaceholder, CompanyPlaceholderDto>(model);
        }

        public async Task DeleteCompanyPlaceholderAsync(Guid companyId)
        {
            await _companyPlaceholderManager.DeleteCompanyPlaceholderAsync(companyId);
        }

        public async Task<List<CompanyPlaceholderDto>> GetAllAsync()
        {
            var model = await _companyPlaceholderManager.GetAllAsync();
            return ObjectMapper.Map<List<CompanyPlaceholder>, List<CompanyPlaceholderDto>>(model);
        }

        public async Task<CompanyPlaceholderDto> GetCompanyPlaceholderAsync(Guid companyId)
        {
            var model = await _companyPlaceholderManager.GetCompanyPlaceholderAsync(companyId);
            return ObjectMapper.Map<CompanyPlaceholder, CompanyPlaceholderDto>(model);
        }

        public async Task<List<CompanyPlaceholderDto>> GetUnPublishedPlaceholders()
        {
            var model = await _companyPlaceholderManager.GetUnPublishedPlaceholders();
            return ObjectMapper.Map<List<CompanyPlaceholder>, List<CompanyPlaceholderDto>>(model);
        }

        public async Task UpdateAsPublished(Guid companyId)
        {
             await _companyPlaceholderManager.UpdateAsPublished(companyId);
        }

        /// <summary>
        /// The update input carries no tenant, logo, company codes, industry, addresses or separation
        /// reasons, so the template keeps the ones it was stored with.
        /// </summary>
        public async Task<CompanyPlaceholderDto> UpdateAsync(UpdateCompanyPlaceholderDto input)
        {
            // Read first so that the fields the update DTO lacks can be copied from the stored
            // template. If the manager returns null, every copied field below becomes null.
            var stored = await _companyPlaceholderManager.GetCompanyPlaceholderAsync(input.CompanyId);
            var data = ObjectMapper.Map<UpdateCompanyPlaceholderDto, CompanyPlaceholderDataDto>(input);
            data.TenantId = stored?.TenantId;
            data.TenantName = stored?.TenantName;
            data.Logo = stored?.Logo;
            data.CompanyID = stored?.CompanyID;
            data.ShortCode = stored?.ShortCode;
            // CompanyIndustry needs ?? default. With no stored template, it falls back to its
            // type's default value instead of null.
            data.CompanyIndustry = stored?.CompanyIndustry ?? default;
            data.CompanyTaxID = stored?.CompanyTaxID;
            data.Addresses = stored?.Addresses;
            data.SeparationCategoryReasons = stored?.SeparationCategoryReasons;

            // The manager receives the merged data object, not an entity, and the entity it
            // returns is what gets mapped back.
            var model = await _companyPlaceholderManager.UpdateCompanyPlaceholderAsync(data);
            return ObjectMapper.Map<CompanyPlaceholder, CompanyPlaceholderDto>(model);
        }
        /// <summary>
        /// Lookups of this kind return the manager's IdMultiLingualNamesDict values unchanged, with
        /// no mapping step.
        /// </summary>
        public async Task<ICollection<IdMultiLingualNamesDict>> GetWorkLocations(Guid companyId) 
        {
            return await _companyPlaceholderManager.GetWorkLocations(companyId);
        }
        public async Task<IdMultiLingualNamesDict> GetWorkLocation(Guid companyId, Guid workLocationId) 
        {
            return await _companyPlaceholderManager.GetWorkLocation(companyId,workLocationId);
        }
        public async Task<ICollection<IdMultiLingualNamesDict>> GetDesignations(Guid companyId) 
        {
            return await _companyPlaceholderManager.GetDesignations(companyId);
        }
        public async Task<IdMultiLingualNamesDict> GetDesignation(Guid companyId, Guid designationId) 
        {
            return await _companyPlaceholderManager.GetDesignation(companyId, designationId);
        }
        /// <summary>
        /// Department and unit lookups come back as domain types, so each is mapped to its contract
        /// DTO before returning.
        /// </summary>
        public async Task<ICollection<DepartmentPlaceholderTypeDto>> GetDepartments(Guid companyId)
        {
            var model = await _companyPlaceholderManager.GetDepartments(companyId);
            return ObjectMapper.Map<ICollection<DepartmentPlaceholderType>, ICollection<DepartmentPlaceholderTypeDto>>(model);
        }

        public async Task<DepartmentPlaceholderTypeDto> GetDepartment(Guid companyId, Guid departmentId)
        {
            var model = await _companyPlaceholderManager.GetDepartment(companyId, departmentId);
            return ObjectMapper.Map<DepartmentPlaceholderType, DepartmentPlaceholderTypeDto>(model);
        }

        public async Task<List<DepartmentPlaceholderTypeDto>> GetDepartmentsByLeadUserId(Guid companyId, Guid leadUserId)
        {
            var model = await _companyPlaceholderManager.GetDepartmentsByLeadUserId(companyId, leadUserId);
            return ObjectMapper.Map<List<DepartmentPlaceholderType>, List<DepartmentPlaceholderTypeDto>>(model);
        }

        public async Task<ICollection<UnitPlaceholderTypeDto>> GetUnits(Guid companyId)
        {
            var model = await _companyPlaceholderManager.GetUnits(companyId);

            return ObjectMapper.Map<ICollection<UnitPlaceholderType>, ICollection<UnitPlaceholderTypeDto>>(model);
        }

        public async Task<UnitPlaceholderTypeDto> GetUnit(Guid companyId, Guid unitId)
        {
            var model = await _companyPlaceholderManager.GetUnit(companyId, unitId);

            return ObjectMapper.Map<UnitPlaceholderType, UnitPlaceholderTypeDto>(model);
        }

        public async Task<ICollection<IdMultiLingualNamesDict>> GetRoles(Guid companyId) 
        {
            return await _companyPlaceholderManager.GetRoles(companyId);
        }
        public async Task<IdMultiLingualNamesDict> GetRole(Guid companyId, Guid roleId) 
        {
            return await _companyPlaceholderManager.GetRole(companyId, roleId);
        }
        public async Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypes(Guid companyId) 
        {
            return await _companyPlaceholderManager.GetEmployementTypes(companyId);
        }
        public async Task<IdMultiLingualNamesDict> GetEmployementType(Guid companyId, Guid employementTypeId) 
        {
            return await _companyPlaceholderManager.GetEmployementType(companyId,employementTypeId);
        }

        /// <summary>
        /// Unit-scoped lookups need both ids: the company first, then the unit inside it.
        /// </summary>
        public async Task<ICollection<IdMultiLingualNamesDict>> GetUnitWorkLocations(Guid companyId, Guid unitId)
        {
            return await _companyPlaceholderManager.GetUnitWorkLocations(companyId,unitId);
        }

        public async Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId)
        {
            return await _companyPlaceholderManager.GetUnitWorkLocation(companyId,unitId,unitWorkLocationId);
        }

        /// <summary>
        /// Departments scoped to one unit of one company, mapped as a collection in the same way as
        /// company-level departments.
        /// </summary>
        public async Task<ICollection<DepartmentPlaceholderTypeDto>> GetUnitDepartments(Guid companyId, Guid unitId)
        {
            var model = await _companyPlaceholderManager.GetUnitDepartments(companyId, unitId);

            return ObjectMapper.Map<ICollection<DepartmentPlaceholderType>, ICollection<DepartmentPlaceholderTypeDto>>(model);
        }

        public async Task<DepartmentPlaceholderTypeDto> GetUnitDepartment(Guid companyId, Guid unitId, Guid unitDepartmentId)
        {
            var model = await _companyPlaceholderManager.GetUnitDepartment(companyId, unitId, unitDepartmentId);
            return ObjectMapper.Map<DepartmentPlaceholderType, DepartmentPlaceholderTypeDto>(model);
        }
    }
}
