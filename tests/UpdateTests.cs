using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.MultiTenancy;
using Xunit;
using ZENVELIX.Common.Placeholders.Company.Application.AppService;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;

namespace CompanyPlaceholderLib.Tests;

public class UpdateTests : IAsyncLifetime
{
    private IAbpApplicationWithInternalServiceProvider _application;
    private ICompanyPlaceholderAppService _appService;

    public async Task InitializeAsync()
    {
        _application = await TestApplication.StartAsync<TemplateTestModule>();
        _appService = _application.ServiceProvider.GetRequiredService<ICompanyPlaceholderAppService>();
    }

    public async Task DisposeAsync() => await _application.ShutdownAsync();

    [Fact]
    public async Task Update_changes_the_stored_template_and_keeps_its_tenant()
    {
        var tenantId = Guid.NewGuid();
        var template = Samples.Template(tenantId);
        using var tenant = _application.ServiceProvider.GetRequiredService<ICurrentTenant>().Change(tenantId);
        await _appService.CreateAsync(template);

        template.CompanyName = Samples.Names("Acme Renamed");
        template.Departments.First().DepartmentName = Samples.Names("Accounts");
        template.Units.Single().UnitName = Samples.Names("South");
        var returned = await _appService.UpdateAsync(template.MapToUpdateDto());

        Assert.Equal(template.Id, returned.Id);
        var stored = await _appService.GetCompanyPlaceholderAsync(template.Id);
        Assert.Equal(tenantId, stored.TenantId);
        Assert.Equal("Acme Renamed", stored.CompanyName["en"].Name);
        Assert.Equal("Accounts", (await _appService.GetDepartment(template.Id, template.Departments.First().Id)).DepartmentName["en"].Name);
        Assert.Equal("South", (await _appService.GetUnit(template.Id, template.Units.Single().Id)).UnitName["en"].Name);
        Assert.Equal("North sales", Assert.Single(await _appService.GetUnitDepartments(template.Id, template.Units.Single().Id)).DepartmentName["en"].Name);
    }

    [Fact]
    public void Shape_helpers_carry_the_template_id_into_CompanyId()
    {
        var template = Samples.Template();

        var create = template.MapToCreateDto();
        var update = template.MapToUpdateDto();
        var data = template.MapToDataDto();

        Assert.Equal(template.Id, create.CompanyId);
        Assert.Equal(template.Id, update.CompanyId);
        Assert.Equal(template.Id, data.CompanyId);
        Assert.Equal("ACME-01", data.CompanyID);
        Assert.Equal(template.Units.Single().Id, update.Units.Single().Id);
        Assert.Equal(template.Units.Single().Id, create.Units.Single().Id);
        Assert.Equal("North sales", data.Units.Single().UnitDepartments.Single().DepartmentName["en"].Name);
    }
}
