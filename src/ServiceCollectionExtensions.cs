using System;
using System.Collections.Generic;
using System.Text;
using EPiServer.Cms.TinyMce.Core;
using EPiServer.Cms.TinyMce.SpellChecker.Helpers;
using EPiServer.DataAbstraction;
using EPiServer.Globalization;
using EPiServer.ServiceLocation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace EPiServer.Cms.TinyMce.SpellChecker
{
    /// <summary>
    /// Functionality for setting up the SpellChecker plugin for TinyMce.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Language branch repository.
        /// </summary>
        private static readonly Injected<ILanguageBranchRepository> _languageBranchRepository;
        /// <summary>
        /// The same name is used both to register the external plugin and to add its toolbar
        /// button, so the two must stay equal.
        /// </summary>
        private const string PluginName = "spellchecker";

        /// <summary>
        /// Adds TinyMce SpellChecker to the IServiceCollection.
        /// </summary>
        /// <param name="services">The IServiceCollection to add services to.</param>
        /// <returns>An IServiceCollection that can be used to further configure the TinyMce SpellChecker services.</returns>
        public static IServiceCollection AddTinyMceSpellChecker(this IServiceCollection services)
        {
            // Fails early because Configure would otherwise be called on a null collection.
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // Registered through Configure, so the plugin is added whenever the TinyMCE options
            // are built, not at the moment this method runs.
            services.Configure<TinyMceConfiguration>(
                config =>
                {
                    var defaultSettings = config.Default();

                    var spellCheckerPath = ModuleHelper.ToClientResource("ClientResources/epi-addon-tinymce/external-plugins/spellchecker/spellchecker.js");
                    // The settings callback runs when the editor settings are built, so the
                    // language list and preferred language are read then, not once at startup.
                    defaultSettings.AddExternalPlugin(PluginName, spellCheckerPath, (settings, content, propertyName) =>
                        {
                            ConfigureSpellCheckerSettings(settings);
                        })
                        .AppendToolbar(PluginName);
                });

            return services;
        }

        /// <summary>
        /// Configures settings including spellcheck urls and supported languages.
        /// </summary>
        /// <param name="settings"></param>
        private static void ConfigureSpellCheckerSettings(TinyMceSettings settings)
        {
            var builder = new StringBuilder();
            var languages = _languageBranchRepository.Service.ListEnabled();

            foreach (var language in languages)
            {
                // The editor's default language is set only when an enabled language matches the
                // preferred culture name exactly, so "en" does not match "en-GB".
                if (language.LanguageID == ContentLanguage.PreferredCulture.Name)
                {
                    settings.AddSetting("spellchecker_language", language.LanguageID);
                }

                //Remove , to prevent faulty split. Revert when using them to display to user.
                builder.AppendFormat("{0}={1},", language.Name.Replace(",", " -"), language.LanguageID);
            }

            //Remove last ,
            builder.Remove(builder.Length - 1, 1);

            // The endpoint URL is resolved relative to this module, so the client posts to the
            // SpellChecker controller.
            settings.AddSetting("spellchecker_languages", builder.ToString())
                .AddSetting("spellchecker_rpc_url", ModuleHelper.ToResource("SpellChecker"));


        }

    }
}
