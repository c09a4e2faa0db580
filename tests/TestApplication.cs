using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MongoStandIn;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace CompanyPlaceholderLib.Tests;

/// <summary>
/// Builds an ABP application from a test module the way a host does, against the MongoDB stand-in
/// (started once, in-process, on a free port) and a database of its own.
/// </summary>
public static class TestApplication
{
    private static readonly Lazy<MongoStandInServer> Mongo = new(() =>
    {
        var server = new MongoStandInServer();
        server.Start();
        return server;
    });

    public static string NewDatabase() => $"mongodb://127.0.0.1:{Mongo.Value.Port}/T{Guid.NewGuid():N}";

    public static async Task<IAbpApplicationWithInternalServiceProvider> StartAsync<TModule>(
        Dictionary<string, string> settings = null) where TModule : IAbpModule
    {
        var values = new Dictionary<string, string>
        {
            ["ConnectionStrings:ZWPLMongoDb"] = NewDatabase(),
            ["Abp:Telemetry:IsEnabled"] = "false",
            ["RabbitMq:Host"] = "rabbitmq://localhost"
        };
        foreach (var setting in settings ?? new Dictionary<string, string>())
        {
            values[setting.Key] = setting.Value;
        }

        var configuration = new ConfigurationBuilder().AddInMemoryCollection(values).Build();
        var application = await AbpApplicationFactory.CreateAsync<TModule>(options =>
            options.Services.ReplaceConfiguration(configuration));
        await application.InitializeAsync();
        return application;
    }
}
