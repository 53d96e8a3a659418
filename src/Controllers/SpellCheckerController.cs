/*
 * Serves spell-check requests posted as form data. It binds the text and language, asks
 * ISpellCheckerService for the misspelled words and their suggestions, and answers with a JSON
 * string on every return path. A successful check puts its result under "words" and a failure puts
 * its message under "error". Inside the action, a missing request and any exception from the
 * service both become the error JSON and are logged.
 */
using System.Collections.Generic;
using EPiServer.Cms.TinyMce.SpellChecker.Models;
using EPiServer.Cms.TinyMce.SpellChecker.Services;
using EPiServer.Framework.Localization;
using EPiServer.Logging;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace EPiServer.Cms.TinyMce.SpellChecker.Controllers
{
    public class SpellCheckerController : Controller
    {
        private readonly ISpellCheckerService _spellCheckerService;
        private readonly LocalizationService _localizationService;
        private static readonly ILogger _logger = LogManager.GetLogger();


        public SpellCheckerController(ISpellCheckerService spellCheckerService, LocalizationService localizationService)
        {
            _spellCheckerService = spellCheckerService;
            _localizationService = localizationService;
        }


        [HttpPost]
        [Consumes("application/x-www-form-urlencoded")]
        public ActionResult Index([FromForm] SpellCheckerRequest spellCheckerRequest)
        {
            var response = string.Empty;

            // Guards against an unbound request; the localized message is both returned to the
            // client and logged.
            if (spellCheckerRequest == null)
            {
                var errorMessage = _localizationService.GetString("/tinymcespellchecker/error/cannotdeserializerequest");
                response = CreateErrorResponse(errorMessage);

                _logger.Error(errorMessage);
                return Content(response);
            }

            // An empty or missing Lang falls back to "en", so a form carrying only text=teh is
            // checked against the en dictionary.
            var language = !string.IsNullOrEmpty(spellCheckerRequest.Lang) ? spellCheckerRequest.Lang : "en";

            IDictionary<string, IEnumerable<string>> suggestions;

            try
            {
                suggestions = _spellCheckerService.GetSuggestions(spellCheckerRequest.Text, language);
            }
            catch (System.Exception exception)
            {
                response = CreateErrorResponse(exception.Message);

                _logger.Error(exception.Message);
                return Content(response);
            }

            response = CreateResultResponse(suggestions);

            _logger.Debug("Spell check result: " + response);
            return Content(response);
        }

        private string CreateErrorResponse(string errorMessage)
        {
            var response = new SpellCheckerErrorResponse { Error = errorMessage };
            // An explicit DefaultContractResolver overrides any resolver from global JsonConvert
            // defaults, so the key stays the JsonProperty name "error".
            return JsonConvert.SerializeObject(response, new JsonSerializerSettings { ContractResolver = new DefaultContractResolver() });
        }

        private string CreateResultResponse(IDictionary<string, IEnumerable<string>> suggestions)
        {
            var response = new SpellCheckerSuccessResponse() { Words = suggestions };

            return JsonConvert.SerializeObject(response, new JsonSerializerSettings { ContractResolver = new DefaultContractResolver() });
        }
    }
}
