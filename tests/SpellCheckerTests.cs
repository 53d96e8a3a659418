/*
 * Posts form-encoded spell-check requests to the module's controller and checks the JSON answer:
 * misspelled words mapped to suggestions, or an error. Cases are English and an empty language,
 * unknown languages, a dictionary under the site's content root, the service's parsing of a raw
 * query string, and a null request.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EPiServer.Cms.TinyMce.SpellChecker.Controllers;
using EPiServer.Cms.TinyMce.SpellChecker.Services;
using EPiServer.Framework.Localization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

// The stand-in's service locator is static, so hosts must not start in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SpellCheckerTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private const string SpellCheckerUrl = "/EPiServer/SpellChecker/SpellChecker";

        private readonly WebApplicationFactory<Program> _factory;

        public SpellCheckerTests(WebApplicationFactory<Program> factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// A new client per call lets a test target its own host; the body is parsed whatever the
        /// status code.
        /// </summary>
        private static async Task<JObject> PostAsync(WebApplicationFactory<Program> factory, string text, string lang)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["method"] = "spellcheck", ["text"] = text, ["lang"] = lang });
            var response = await factory.CreateClient().PostAsync(SpellCheckerUrl, form);
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        [Theory]
        [InlineData("en")]
        [InlineData("")]
        public async Task MisspelledWordsAnswerWithSuggestions(string lang)
        {
            // Only the misspelled words come back, in text order; an empty language is expected to
            // answer as English.
            var result = await PostAsync(_factory, "The boy wrote a lettr to his freind.", lang);

            var words = (JObject)result["words"];
            Assert.Equal(new[] { "lettr", "freind" }, words.Properties().Select(x => x.Name));
            Assert.Contains("letter", words["lettr"].Values<string>());
            Assert.Contains("friend", words["freind"].Values<string>());
        }

        /// <summary>
        /// "../en" is a relative path, not a language, and gets the unknown-language error, which
        /// repeats the language as sent.
        /// </summary>
        [Theory]
        [InlineData("xx")]
        [InlineData("../en")]
        public async Task LanguageWithoutDictionaryAnswersError(string lang)
        {
            var result = await PostAsync(_factory, "hello", lang);

            Assert.Null(result["words"]);
            Assert.Equal("There is no spell-check dictionary for the language \"" + lang + "\".", (string)result["error"]);
        }

        [Fact]
        public async Task SiteSuppliedDictionaryIsUsed()
        {
            // The temporary content root is deleted in the finally block even when an assertion
            // fails.
            var contentRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var folder = Directory.CreateDirectory(Path.Combine(contentRoot, "EPiServer.TinyMCESpellChecker", "Dictionaries", "zz")).FullName;
            // SET UTF-8 matches the UTF-8 that File.WriteAllText writes, so "värld" is known; TRY
            // lists letters tried for suggestions.
            File.WriteAllText(Path.Combine(folder, "zz.aff"), "SET UTF-8\nTRY abcdefghijklmnopqrstuvwxyz\n");
            // A .dic file starts with its word count, here 2.
            File.WriteAllText(Path.Combine(folder, "zz.dic"), "2\nhej\nvärld\n");
            try
            {
                using var factory = _factory.WithWebHostBuilder(builder => builder.UseContentRoot(contentRoot));

                var result = await PostAsync(factory, "hej värld hje", "zz");

                // Only "hje" is flagged, with "hej" as its one suggestion; compact JSON rules out
                // extra entries.
                Assert.Equal("{\"hje\":[\"hej\"]}", result["words"].ToString(Newtonsoft.Json.Formatting.None));
            }
            finally
            {
                Directory.Delete(contentRoot, true);
            }
        }

        [Fact]
        public void ParseSpellCheckerRequestReadsQueryString()
        {
            var service = _factory.Services.GetRequiredService<ISpellCheckerService>();

            // %20 decodes to a space; an empty string gives null, not a request.
            var request = service.ParseSpellCheckerRequest("method=spellcheck&text=one%20two&lang=sv");

            Assert.Equal(("spellcheck", "one two", "sv"), (request.Method, request.Text, request.Lang));
            Assert.Null(service.ParseSpellCheckerRequest(""));
        }

        [Fact]
        public void NullRequestAnswersError()
        {
            using var scope = _factory.Services.CreateScope();
            // Builds the controller outside routing, with constructor arguments from the scope's
            // provider, so Index takes null directly.
            var controller = ActivatorUtilities.CreateInstance<SpellCheckerController>(scope.ServiceProvider);

            var result = (ContentResult)controller.Index(null);

            Assert.Equal("{\"error\":\"The spell-check request could not be read.\"}", result.Content);
        }
    }
}
