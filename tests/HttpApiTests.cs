/*
 * Starts the example subscriber service as a real web host, stores a template through its
 * application service and reads it back over HTTP from the company placeholder routes. It also
 * reads the list of all templates and the departments of a single unit, then calls an empty
 * controller subclass directly. The host is stopped in a finally block, so a failing assert still
 * shuts it down.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Domain.Shared.Localization;
using ZENVELIX.Common.Placeholders.Company.HttpApi.Controllers;

namespace CompanyPlaceholderLib.Tests;

public class HttpApiTests
{
    /// <summary>
    /// Declares no members, so the direct call at the end depends only on what the base controller
    /// resolves from the HttpContext's RequestServices.
    /// </summary>
    private class ControllerWithoutAppService : CompanyPlaceholderControllerBase<CompanyPlaceholderLibResource>
    {
    }

    [Fact]
    public async Task The_example_service_serves_a_stored_template_over_HTTP()
    {
        // Port 0 lets the OS pick a free port, which is read back from app.Urls after StartAsync.
        // The database comes from TestApplication.NewDatabase, and the queue names differ from the
        // tests-prefixed names used in MessagingTests.
        var app = await Example.Program.BuildSubscriberAsync(new[]
        {
            "--urls=http://127.0.0.1:0", $"--ConnectionStrings:ZWPLMongoDb={TestApplication.NewDatabase()}",
            "--RabbitMq:Host=rabbitmq://localhost", "--RabbitMq:CreateEndpoint=tests-http-create",
            "--RabbitMq:UpdateEndpoint=tests-http-update", "--Abp:Telemetry:IsEnabled=false"
        });
        await app.StartAsync();
        try
        {
            var template = Samples.Template();
            await app.Services.GetRequiredService<ICompanyPlaceholderAppService>().CreateAsync(template);
            var unit = template.Units.Single();
            using var http = new HttpClient { BaseAddress = new System.Uri(app.Urls.First()) };

            // JsonSerializerOptions.Web reads the camel-case property names that ASP.NET Core
            // writes by default; in the second route the unit segment is nested under the template
            // id.
            var stored = await http.GetFromJsonAsync<CompanyPlaceholderDto>($"api/company-placeholders/{template.Id}", JsonSerializerOptions.Web);
            var unitDepartments = await http.GetFromJsonAsync<DepartmentPlaceholderTypeDto[]>(
                $"api/company-placeholders/{template.Id}/units/{unit.Id}/unitDepartments", JsonSerializerOptions.Web);
            var all = await http.GetFromJsonAsync<CompanyPlaceholderDto[]>("api/company-placeholders", JsonSerializerOptions.Web);

            Assert.Equal("Acme", stored.CompanyName["en"].Name);
            Assert.Equal("North sales", Assert.Single(unitDepartments).DepartmentName["en"].Name);
            Assert.Contains(all, t => t.Id == template.Id);

            var controller = new ControllerWithoutAppService
            {
                ControllerContext = new ControllerContext { HttpContext = new DefaultHttpContext { RequestServices = app.Services } }
            };
            // The controller is built by hand with only the host's services attached, and must
            // still return the stored template.
            Assert.Equal("Acme", (await controller.GetCompanyPlaceholderAsync(template.Id)).CompanyName["en"].Name);
        }
        finally
        {
            await app.StopAsync();
        }
    }
}
