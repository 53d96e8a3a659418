// Plays the CMS host's part: registers the plug-in's services, routes its module, serves its
// client resources, hands the editor its settings and sets the host's service locator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EPiServer.Cms.TinyMce.Core;
using EPiServer.Cms.TinyMce.SpellChecker;
using EPiServer.Cms.TinyMce.SpellChecker.Helpers;
using EPiServer.DataAbstraction;
using EPiServer.Framework.Localization;
using EPiServer.ServiceLocation;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;

services.AddControllers();
services.AddSingleton(new LocalizationService(Path.Combine(AppContext.BaseDirectory, "lang", "en.xml")));
services.AddSingleton<ILanguageBranchRepository>(provider => new LanguageBranchRepository(
    provider.GetRequiredService<IConfiguration>().GetSection("EnabledLanguages").Get<List<LanguageBranch>>()));

// The host's scan: each class of the plug-in's assembly that carries [ServiceConfiguration].
foreach (var type in typeof(ModuleHelper).Assembly.GetTypes())
{
    var configuration = type.GetCustomAttribute<ServiceConfigurationAttribute>();
    if (configuration != null)
    {
        services.Add(new ServiceDescriptor(configuration.ServiceType, type, (ServiceLifetime)configuration.Lifecycle));
    }
}

services.AddTinyMceSpellChecker();

var app = builder.Build();
ServiceLocator.Current = app.Services;

app.MapControllerRoute("spellchecker", ModuleHelper.MyModulePath + "{controller}/{action=Index}");
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "ClientResources")),
    RequestPath = ModuleHelper.ToClientResource("ClientResources")
});

// An editor's settings: a copy of the defaults, on which each external plug-in's callback runs.
app.MapGet("/tinymce", (IOptions<TinyMceConfiguration> options) =>
{
    var defaults = options.Value.Default();
    var settings = new TinyMceSettings();
    foreach (var setting in defaults.Settings)
    {
        settings.AddSetting(setting.Key, setting.Value);
    }
    foreach (var callback in defaults.ExternalPluginCallbacks.Values)
    {
        callback(settings, null, null);
    }
    return settings.Settings;
});

app.Run();
