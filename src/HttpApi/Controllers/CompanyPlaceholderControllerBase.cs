/*
 * Exposes read-only HTTP GET endpoints for companies and their nested departments, work locations,
 * designations, employment types, roles and units. Each endpoint passes its route ids unchanged to
 * the company placeholder application service and returns that service's result. Routes nest by
 * id: company first, then unit, then the unit's departments or work locations. The service is
 * either given to the constructor or, when none was given, resolved from the current request's
 * services each time it is used.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.HttpApi.Controllers
{
    /// <summary>
    /// T is used only as the localization resource type. No [Route] is declared here, so each
    /// derived controller must supply the route prefix these relative templates attach to. A
    /// controller built without the app service takes it from the request's services.
    /// </summary>
    public abstract class CompanyPlaceholderControllerBase<T> : AbpControllerBase
    {
        /// <summary>
        /// Stays null when the parameterless constructor runs; being readonly, it cannot change
        /// after construction.
        /// </summary>
        private readonly ICompanyPlaceholderAppService _givenAppSvc;

        /// <summary>
        /// Evaluated on every access rather than cached, so without a given service each action
        /// resolves it from HttpContext; GetRequiredService throws if no implementation is
        /// registered, and HttpContext must be set, which holds inside a running action.
        /// </summary>
        private ICompanyPlaceholderAppService _appSvc =>
            _givenAppSvc ?? HttpContext.RequestServices.GetRequiredService<ICompanyPlaceholderAppService>();

        /// <summary>
        /// Chains to the parameterless constructor first, so the localization resource is set
        /// whichever constructor is used.
        /// </summary>
        protected CompanyPlaceholderControllerBase(ICompanyPlaceholderAppService appSvc) : this() =>
            _givenAppSvc = appSvc;

        protected CompanyPlaceholderControllerBase() => 
            LocalizationResource = typeof(T);

        /// <summary>
        /// Bound to the derived controller's route prefix itself, and it returns the service's list
        /// unchanged.
        /// </summary>
        [HttpGet]
        public async Task<List<CompanyPlaceholderDto>> GetAllAsync() => 
            await _appSvc.GetAllAsync();

        /// <summary>
        /// Route placeholders share names with the method parameters and bind by name, so renaming
        /// either side alone breaks the binding.
        /// </summary>
        [HttpGet("{companyId}")]
        public async Task<CompanyPlaceholderDto> GetCompanyPlaceholderAsync(Guid companyId) => 
            await _appSvc.GetCompanyPlaceholderAsync(companyId);

        /// <summary>
        /// Single-item and list routes come in pairs for each child kind; the list form drops the
        /// trailing id segment.
        /// </summary>
        [HttpGet("{companyId}/departments/{departmentId}")]
        public async Task<DepartmentPlaceholderTypeDto> GetDepartment(Guid companyId, Guid departmentId) => 
            await _appSvc.GetDepartment(companyId, departmentId);

        [HttpGet("{companyId}/departments")]
        public async Task<ICollection<DepartmentPlaceholderTypeDto>> GetDepartments(Guid companyId) => 
            await _appSvc.GetDepartments(companyId);

        /// <summary>
        /// Work locations, designations, employment types and roles all use IdMultiLingualNamesDict
        /// as their item type, while departments and units have their own DTOs.
        /// </summary>
        [HttpGet("{companyId}/workLocations/{workLocationId}")]
        public async Task<IdMultiLingualNamesDict> GetWorkLocation(Guid companyId, Guid workLocationId) => 
            await _appSvc.GetWorkLocation(companyId, workLocationId);

        [HttpGet("{companyId}/workLocations")]
        public async Task<ICollection<IdMultiLingualNamesDict>> GetWorkLocations(Guid companyId) => 
            await _appSvc.GetWorkLocations(companyId);

        [HttpGet("{companyId}/designations/{designationId}")]
        public async Task<IdMultiLingualNamesDict> GetDesignation(Guid companyId, Guid designationId) => 
            await _appSvc.GetDesignation(companyId, designationId);

        [HttpGet("{companyId}/designations")]
        public async Task<ICollection<IdMultiLingualNamesDict>> GetDesignations(Guid companyId) => 
            await _appSvc.GetDesignations(companyId);

        /// <summary>
        /// The segment spelling employementTypes is part of the public URL, and clients must call
        /// it exactly as written.
        /// </summary>
        [HttpGet("{companyId}/employementTypes/{employementTypeId}")]
        public async Task<IdMultiLingualNamesDict> GetEmployementType(Guid companyId, Guid employementTypeId) => 
            await _appSvc.GetEmployementType(companyId, employementTypeId);

        [HttpGet("{companyId}/employementTypes")]
        public async Task<ICollection<IdMultiLingualNamesDict>> GetEmployementTypes(Guid companyId) => 
            await _appSvc.GetEmployementTypes(companyId);

        [HttpGet("{companyId}/roles/{roleId}")]
        public async Task<IdMultiLingualNamesDict> GetRole(Guid companyId, Guid roleId) => 
            await _appSvc.GetRole(companyId, roleId);

        [HttpGet("{companyId}/roles")]
        public async Task<ICollection<IdMultiLingualNamesDict>> GetRoles(Guid companyId) => 
            await _appSvc.GetRoles(companyId);

        [HttpGet("{companyId}/units/{unitId}")]
        public async Task<UnitPlaceholderTypeDto> GetUnit(Guid companyId, Guid unitId) => 
            await _appSvc.GetUnit(companyId, unitId);

        [HttpGet("{companyId}/units")]
        public async Task<ICollection<UnitPlaceholderTypeDto>> GetUnits(Guid companyId) => 
            await _appSvc.GetUnits(companyId);

        /// <summary>
        /// Unit-scoped routes carry both companyId and unitId and pass all three ids to the service
        /// in the same order they appear in the route.
        /// </summary>
        [HttpGet("{companyId}/units/{unitId}/unitDepartments/{unitDepartmentId}")]
        public async Task<DepartmentPlaceholderTypeDto> GetUnitDepartment(Guid companyId, Guid unitId, Guid unitDepartmentId) => 
            await _appSvc.GetUnitDepartment(companyId, unitId, unitDepartmentId);

        [HttpGet("{companyId}/units/{unitId}/unitDepartments")]
        public async Task<ICollection<DepartmentPlaceholderTypeDto>> GetUnitDepartments(Guid companyId, Guid unitId) => 
            await _appSvc.GetUnitDepartments(companyId, unitId);

        [HttpGet("{companyId}/units/{unitId}/unitWorkLocations/{unitWorkLocationId}")]
        public async Task<IdMultiLingualNamesDict> GetUnitWorkLocation(Guid companyId, Guid unitId, Guid unitWorkLocationId) => 
            await _appSvc.GetUnitWorkLocation(companyId, unitId, unitWorkLocationId);

        [HttpGet("{companyId}/units/{unitId}/unitWorkLocations")]
        public async Task<ICollection<IdMultiLingualNamesDict>> GetUnitWorkLocations(Guid companyId, Guid unitId) => 
            await _appSvc.GetUnitWorkLocations(companyId, unitId);
    }
}
