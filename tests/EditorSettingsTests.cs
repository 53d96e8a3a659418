/*
 * Starts the example host with two enabled languages and a Swedish UI culture, asks /tinymce for
 * an editor's settings, and checks what the spell-checker plug-in adds to them: its script URL,
 * which the host must also serve, the toolbar button, the language list, the RPC URL and the
 * current language.
 */
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class EditorSettingsTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly WebApplicationFactory<Program> _factory;

        public EditorSettingsTests(WebApplicationFactory<Program> factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task SettingsHandTheEditorThePlugin()
        {
            // LanguageBranchRepository is built from the EnabledLanguages section, so these keys
            // give it the list en, then sv.
            using var factory = _factory.WithWebHostBuilder(builder => builder
                .UseSetting("EnabledLanguages:0:LanguageID", "en")
                .UseSetting("EnabledLanguages:0:Name", "English")
                .UseSetting("EnabledLanguages:1:LanguageID", "sv")
                .UseSetting("EnabledLanguages:1:Name", "Svenska, Sverige"));
            // Lets the culture set on the next line flow into the request, since
            // ContentLanguage.PreferredCulture here reads the UI culture.
            factory.Server.PreserveExecutionContext = true;
            CultureInfo.CurrentUICulture = new CultureInfo("sv");
            var client = factory.CreateClient();

            var settings = JObject.Parse(await client.GetStringAsync("/tinymce"));

            var pluginUrl = (string)settings["external_plugins"]["spellchecker"];
            Assert.Equal("/EPiServer/SpellChecker/ClientResources/epi-addon-tinymce/external-plugins/spellchecker/spellchecker.js", pluginUrl);
            var script = await client.GetAsync(pluginUrl);
            Assert.Equal(HttpStatusCode.OK, script.StatusCode);
            Assert.Contains("spellchecker_rpc_url", await script.Content.ReadAsStringAsync());
            Assert.Equal("spellchecker", (string)settings["toolbar"]);
            // Entries are Name=ID joined by commas, and the comma inside the Swedish name is
            // expected as " - ".
            Assert.Equal("English=en,Svenska - Sverige=sv", (string)settings["spellchecker_languages"]);
            Assert.Equal("/EPiServer/SpellChecker/SpellChecker", (string)settings["spellchecker_rpc_url"]);
            Assert.Equal("sv", (string)settings["spellchecker_language"]);

            // Each editor's settings are built on a copy, so "sv" does not stay; "en" is not "en-GB".
            CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
            Assert.Null(JObject.Parse(await client.GetStringAsync("/tinymce"))["spellchecker_language"]);
        }
    }
}
