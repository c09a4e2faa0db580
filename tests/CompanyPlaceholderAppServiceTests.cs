/*
 * Exercises the company placeholder application service against a host application that each test
 * starts on its own: InitializeAsync starts the module and resolves the service, and DisposeAsync
 * shuts it down. Each test builds a template with Samples, stores it through CreateAsync and reads
 * it back through the whole-template, section and unit reads. The tests then cover publishing,
 * deletion, tenant isolation, updates, the manager's insert and the shape helpers that turn a
 * template into create, update and data DTOs. The single-item asserts on GetAllAsync and
 * GetUnPublishedPlaceholders rely on each started application beginning with an empty store.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Xunit;
using ZENVELIX.Common.Enums.Company;
using ZENVELIX.Common.Placeholders.Company;
using ZENVELIX.Common.Placeholders.Company.Application.AppService;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Domain.CompaniesPlaceholder;

namespace CompanyPlaceholderLib.Tests;

/// <summary>
/// Adds nothing to the host module and serves only as the root module type that the tests start.
/// </summary>
[DependsOn(typeof(CompanyPlaceholderLibHostModule))]
public class TemplateTestModule : AbpModule
{
}

public class CompanyPlaceholderAppServiceTests : IAsyncLifetime
{
    /// <summary>
    /// Set in InitializeAsync, which xUnit awaits before each test on a new class instance, and
    /// shut down in DisposeAsync after that test.
    /// </summary>
    private IAbpApplicationWithInternalServiceProvider _application;
    private ICompanyPlaceholderAppService _appService;

    public async Task InitializeAsync()
    {
        _application = await TestApplication.StartAsync<TemplateTestModule>();
        _appService = _application.ServiceProvider.GetRequiredService<ICompanyPlaceholderAppService>();
    }

    public async Task DisposeAsync() => await _application.ShutdownAsync();

    [Fact]
    public async Task Create_stores_the_whole_template_and_the_same_id_replaces_it()
    {
        var template = Samples.Template();
        await _appService.CreateAsync(template);

        // A whole-template read returns nested data too: the unit's own department list comes back
        // with its localized name, next to the two company departments and one item in each
        // company list.
        var stored = await _appService.GetCompanyPlaceholderAsync(template.Id);
        Assert.Equal("Acme", stored.CompanyName["en"].Name);
        Assert.Equal(2, stored.Departments.Count);
        Assert.Equal("North sales", stored.Units.Single().UnitDepartments.Single().DepartmentName["en"].Name);
        Assert.Single(stored.Roles);
        Assert.Single(stored.EmployementTypes);
        Assert.Single(stored.Addresses);
        Assert.Single(stored.SeparationCategoryReasons);

        // The same Id is sent again with a new name, so the second CreateAsync must replace the
        // template rather than add one, and GetAllAsync still holds a single template, now named
        // Acme Two.
        template.CompanyName = Samples.Names("Acme Two");
        await _appService.CreateAsync(template);
        var all = await _appService.GetAllAsync();
        Assert.Equal("Acme Two", Assert.Single(all).CompanyName["en"].Name);
    }

    [Fact]
    public async Task Get_returns_null_for_an_unknown_id()
    {
        // An unknown id gives null rather than an exception.
        Assert.Null(await _appService.GetCompanyPlaceholderAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task Delete_removes_the_template()
    {
        var template = Samples.Template();
        await _appService.CreateAsync(template);

        // After the delete, both the single read and the full list must come back without the
        // template.
        await _appService.DeleteCompanyPlaceholderAsync(template.Id);

        Assert.Null(await _appService.GetCompanyPlaceholderAsync(template.Id));
        Assert.Empty(await _appService.GetAllAsync());
    }

    [Fact]
    public async Task A_published_template_leaves_the_unpublished_list()
    {
        // Each Template call draws fresh ids, so first and second are two distinct templates.
        var first = Samples.Template();
        var second = Samples.Template();
        await _appService.CreateAsync(first);
        await _appService.CreateAsync(second);

        // Only first is marked published, so the unpublished list must then hold exactly second.
        await _appService.UpdateAsPublished(first.Id);

        Assert.Equal(second.Id, Assert.Single(await _appService.GetUnPublishedPlaceholders()).Id);
    }

    [Fact]
    public async Task Company_section_reads_return_the_stored_items()
    {
        var template = Samples.Template();
        await _appService.CreateAsync(template);
        var id = template.Id;
        // The expected ids are taken from the DTO that was sent, so each read is matched against
        // what CreateAsync received.
        var workLocation = template.WorkLocations.Single();
        var designation = template.Designations.Single();
        var department = template.Departments.First();
        var role = template.Roles.Single();
        var employementType = template.EmployementTypes.Single();

        Assert.Equal(workLocation.Id, Assert.Single(await _appService.GetWorkLocations(id)).Id);
        Assert.Equal("Head office", (await _appService.GetWorkLocation(id, workLocation.Id)).Names["en"].Name);
        Assert.Equal(designation.Id, Assert.Single(await _appService.GetDesignations(id)).Id);
        Assert.Equal("Engineer", (await _appService.GetDesignation(id, designation.Id)).Names["en"].Name);
        // GetDepartments returns both company departments, while the lead lookup returns only
        // Engineering, the one department whose lead is Samples.LeadId.
        Assert.Equal(2, (await _appService.GetDepartments(id)).Count);
        Assert.Equal("Finance", (await _appService.GetDepartment(id, department.Id)).DepartmentName["en"].Name);
        Assert.Equal("Engineering", Assert.Single(await _appService.GetDepartmentsByLeadUserId(id, Samples.LeadId)).DepartmentName["en"].Name);
        Assert.Equal(role.Id, Assert.Single(await _appService.GetRoles(id)).Id);
        Assert.Equal("Manager", (await _appService.GetRole(id, role.Id)).Names["en"].Name);
        Assert.Equal(employementType.Id, Assert.Single(await _appService.GetEmployementTypes(id)).Id);
        Assert.Equal("Full time", (await _appService.GetEmployementType(id, employementType.Id)).Names["en"].Name);

        // Missing items give null from single reads and an empty list from list reads, even when
        // the list read names a template id that was never stored.
        Assert.Null(await _appService.GetDepartment(id, Guid.NewGuid()));
        Assert.Null(await _appService.GetRole(id, Guid.NewGuid()));
        Assert.Empty(await _appService.GetWorkLocations(Guid.NewGuid()));
    }

    [Fact]
    public async Task Unit_reads_return_the_units_and_their_items()
    {
        var template = Samples.Template();
        await _appService.CreateAsync(template);
        var id = template.Id;
        var unit = template.Units.Single();
        var unitWorkLocation = unit.UnitWorkLocations.Single();
        var unitDepartment = unit.UnitDepartments.Single();

        Assert.Equal(unit.Id, Assert.Single(await _appService.GetUnits(id)).Id);
        Assert.Equal("North", (await _appService.GetUnit(id, unit.Id)).UnitName["en"].Name);
        Assert.Equal(unitWorkLocation.Id, Assert.Single(await _appService.GetUnitWorkLocations(id, unit.Id)).Id);
        Assert.Equal("North office", (await _appService.GetUnitWorkLocation(id, unit.Id, unitWorkLocation.Id)).Names["en"].Name);
        Assert.Equal(unitDepartment.Id, Assert.Single(await _appService.GetUnitDepartments(id, unit.Id)).Id);
        Assert.Equal("North sales", (await _appService.GetUnitDepartment(id, unit.Id, unitDepartment.Id)).DepartmentName["en"].Name);

        Assert.Null(await _appService.GetUnit(id, Guid.NewGuid()));
        Assert.Empty(await _appService.GetUnitDepartments(id, Guid.NewGuid()));
    }

    [Fact]
    public void TestConversion_maps_a_blank_template()
    {
        // This call is synchronous and has no stored data behind it, so the mapped blank template
        // has Guid.Empty as its Id and an empty department list.
        var dto = _appService.testConversion();
        Assert.Equal(Guid.Empty, dto.Id);
        Assert.Empty(dto.Departments);
    }

    [Fact]
    public async Task Manager_inserts_a_new_template_and_refuses_an_id_already_stored()
    {
        // The manager is resolved directly and fed the data shape; unlike the app service's
        // CreateAsync, which replaces on a repeated id, a second insert with the same CompanyId
        // must throw.
        var manager = _application.ServiceProvider.GetRequiredService<ICompanyPlaceholderManager>();
        var data = Samples.Template().MapToDataDto();

        await manager.CreateAsync(data);

        var stored = await manager.GetCompanyPlaceholderAsync(data.CompanyId);
        // Engineering coming back as Last() checks that the order of departments survives the
        // round trip.
        Assert.Equal("Engineering", stored.Departments.Last().DepartmentName["en"].Name);
        Assert.Single(stored.Roles);
        await Assert.ThrowsAnyAsync<Exception>(() => manager.CreateAsync(data));
    }

    [Fact]
    public async Task A_tenant_template_is_seen_only_inside_that_tenant()
    {
        var tenantId = Guid.NewGuid();
        var template = Samples.Template(tenantId);
        var currentTenant = _application.ServiceProvider.GetRequiredService<ICurrentTenant>();
        // Change sets the current tenant until the using block ends, so the create and the first
        // two reads run inside tenantId.
        using (currentTenant.Change(tenantId))
        {
            await _appService.CreateAsync(template);
            Assert.NotNull(await _appService.GetCompanyPlaceholderAsync(template.Id));
            Assert.Equal(2, (await _appService.GetDepartments(template.Id)).Count);
        }

        // Back in the host context the same template id yields null or empty results from every
        // read, including the unpublished list, and another tenant sees nothing either.
        Assert.Null(await _appService.GetCompanyPlaceholderAsync(template.Id));
        Assert.Empty(await _appService.GetUnPublishedPlaceholders());
        Assert.Empty(await _appService.GetDepartments(template.Id));
        Assert.Empty(await _appService.GetUnitDepartments(template.Id, template.Units.Single().Id));
        using (currentTenant.Change(Guid.NewGuid()))
        {
            Assert.Null(await _appService.GetCompanyPlaceholderAsync(template.Id));
        }
    }

    [Fact]
    public async Task Update_changes_the_stored_template_and_keeps_what_the_update_shape_does_not_carry()
    {
        var tenantId = Guid.NewGuid();
        var template = Samples.Template(tenantId);
        // Because this is a using declaration, tenantId stays current for the whole method, so
        // create, update and reads all run in the same tenant.
        using var tenant = _application.ServiceProvider.GetRequiredService<ICurrentTenant>().Change(tenantId);
        await _appService.CreateAsync(template);

        // The sent DTO is changed at company, department and unit level, and MapToUpdateDto
        // carries the three changes into the update.
        template.CompanyName = Samples.Names("Acme Renamed");
        template.Departments.First().DepartmentName = Samples.Names("Accounts");
        template.Units.Single().UnitName = Samples.Names("South");
        var returned = await _appService.UpdateAsync(template.MapToUpdateDto());

        Assert.Equal(template.Id, returned.Id);
        var stored = await _appService.GetCompanyPlaceholderAsync(template.Id);
        // The following asserts cover values the test never changed: tenant, company code, short
        // code, industry, address and the unit's department list must all stay as they were
        // created after UpdateAsync.
        Assert.Equal(tenantId, stored.TenantId);
        Assert.Equal("Acme Renamed", stored.CompanyName["en"].Name);
        Assert.Equal("ACME-01", stored.CompanyID);
        Assert.Equal("ACME", stored.ShortCode);
        Assert.Equal(CompanyIndustryEnum.Manufacturing, stored.CompanyIndustry);
        Assert.Equal("1 Main St", Assert.Single(stored.Addresses).AddressLine);
        Assert.Equal("Accounts", (await _appService.GetDepartment(template.Id, template.Departments.First().Id)).DepartmentName["en"].Name);
        Assert.Equal("South", (await _appService.GetUnit(template.Id, template.Units.Single().Id)).UnitName["en"].Name);
        Assert.Equal("North sales", Assert.Single(await _appService.GetUnitDepartments(template.Id, template.Units.Single().Id)).DepartmentName["en"].Name);
    }

    [Fact]
    public void Shape_helpers_carry_the_template_id_into_CompanyId()
    {
        // No service call is made here; the three helpers are checked as plain mappings of a fresh
        // template.
        var template = Samples.Template();

        var create = template.MapToCreateDto();
        var update = template.MapToUpdateDto();
        var data = template.MapToDataDto();

        // The template's Id becomes CompanyId in all three shapes, while unit ids and the nested
        // unit departments are carried across unchanged.
        Assert.Equal(template.Id, create.CompanyId);
        Assert.Equal(template.Id, update.CompanyId);
        Assert.Equal(template.Id, data.CompanyId);
        Assert.Equal("ACME-01", data.CompanyID);
        Assert.Equal(template.Units.Single().Id, update.Units.Single().Id);
        Assert.Equal(template.Units.Single().Id, create.Units.Single().Id);
        Assert.Equal("North sales", data.Units.Single().UnitDepartments.Single().DepartmentName["en"].Name);
    }
}
