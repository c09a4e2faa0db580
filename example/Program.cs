/*
 * Main chooses one of two paths. The subscriber path builds an ASP.NET Core host, lets the ABP
 * module register its services before the host is built, initializes the module, maps controllers
 * and runs until stopped. The publisher path reads a JSON template and starts a separate ABP
 * application with its own configuration. It then starts the MassTransit buses by hand, sends the
 * template and shuts everything down. The two paths share no state and differ in the module they
 * load.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MassTransit;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompanyPlaceholderPublisher;

namespace Example;

/// <summary>
/// With no arguments, the subscriber service; with "publish FILE" or "update FILE", the publisher
/// sends the template in FILE and exits.
/// </summary>
public static class Program
{
    public static async Task Main(string[] args)
    {
        // Only the settings after FILE go to the configuration: an absolute FILE would read as a key.
        if (args is [("publish" or "update") and var command, var file, .. var settings])
        {
            await PublishAsync(command, file, Configure(settings));
            return;
        }

        var app = await BuildSubscriberAsync(args);
        await app.RunAsync();
    }

    /// <summary>
    /// Reads appsettings.json from the executable's folder, then the given arguments; a later
    /// source wins, so a setting such as --Key=X passed after FILE overrides Key from the file.
    /// </summary>
    private static IConfiguration Configure(string[] args) => new ConfigurationBuilder()
        .SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json").AddCommandLine(args).Build();

    public static async Task<WebApplication> BuildSubscriberAsync(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        // AddApplicationAsync must register the module's services before Build. InitializeAsync
        // needs the built provider, so it comes after Build and before the controllers are mapped.
        var abpApplication = await builder.Services.AddApplicationAsync<ExampleSubscriberModule>();
        var app = builder.Build();
        await abpApplication.InitializeAsync(app.Services);
        app.MapControllers();
        return app;
    }

    private static async Task PublishAsync(string command, string file, IConfiguration configuration)
    {
        // JsonSerializerOptions.Web matches property names case-insensitively, so the template
        // file may use camel case or Pascal case.
        var template = JsonSerializer.Deserialize<CompanyPlaceholderDto>(await File.ReadAllTextAsync(file), JsonSerializerOptions.Web);
        using var application = await AbpApplicationFactory.CreateAsync<ExamplePublisherModule>(options =>
            options.Services.ReplaceConfiguration(configuration));
        await application.InitializeAsync();
        var buses = application.ServiceProvider.GetRequiredService<IBusDepot>();
        // No host manages the buses on this path, so they are started here before publishing and
        // stopped after it.
        await buses.Start(CancellationToken.None);

        var publisher = application.ServiceProvider.GetRequiredService<ICompanyPlaceholderPublisherAppService>();
        if (command == "publish")
            await publisher.CreateCompanyPlaceholderAndPublish(template);
        else
            await publisher.UpdateCompanyPlaceholderAndPublish(template);
        // Prints the template's Id as it stands after the publisher call.
        Console.WriteLine(template.Id);

        // The buses stop before the application shuts down, while the services they use still
        // exist.
        await buses.Stop(CancellationToken.None);
        await application.ShutdownAsync();
    }
}
