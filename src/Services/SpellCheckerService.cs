using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using EPiServer.Cms.TinyMce.SpellChecker.Helpers;
using EPiServer.Cms.TinyMce.SpellChecker.Models;
using EPiServer.ServiceLocation;

namespace EPiServer.Cms.TinyMce.SpellChecker.Services
{
    /// <summary>
    /// Provides spellchecker instances.
    /// </summary>
    [ServiceConfiguration(typeof(ISpellCheckerService))]
    public class SpellCheckerService : ISpellCheckerService
    {
        private readonly ISpellCheckerDictionary _spellCheckerDictionary;

        public SpellCheckerService(ISpellCheckerDictionary spellCheckerDictionary)
        {
            _spellCheckerDictionary = spellCheckerDictionary;
        }

        /// <summary>
        /// Parses a query string request to a SpellChecker request.
        /// </summary>
        /// <param name="request">Query string request.</param>
        /// <returns>Deserialized SpellCheckerRequest.</returns>
        public virtual SpellCheckerRequest ParseSpellCheckerRequest(string request)
        {
            // Null or empty input gives null rather than an empty request.
            if (string.IsNullOrEmpty(request)) { return null; }

            var parsedQuery = HttpUtility.ParseQueryString(request);

            if (parsedQuery == null) { return null; }


            return new SpellCheckerRequest
            {
                Method = parsedQuery["method"],
                Text = parsedQuery["text"],
                Lang = parsedQuery["lang"]
            };
        }

        /// <summary>
        /// Each distinct word is looked up once. Only misspelled words become keys, so correct text
        /// gives an empty dictionary, not null.
        /// </summary>
        public virtual IDictionary<string, IEnumerable<string>> GetSuggestions(string paragraph, string selectedLanguage)
        {
            var words = SplitParagraphIntoWords(paragraph);

            if (words == null)
            {
                return null;
            }

            var spellCheckResults = new Dictionary<string, IEnumerable<string>>();

            foreach (var word in words)
            {
                // Any exception from loading the dictionary propagates to the caller, which turns
                // it into an error response.
                var isWordSpelledCorrectly = _spellCheckerDictionary.Spell(word, selectedLanguage);

                if (!isWordSpelledCorrectly)
                {
                    var suggestions = _spellCheckerDictionary.Suggest(word, selectedLanguage);
                    spellCheckResults[word] = suggestions;
                }
            }


            return spellCheckResults;
        }

        /// <summary>
        /// Splits a string into distinct words separated by whitespace and special characters and returns an IEnumerable of all the words.
        /// </summary>
        /// <param name="paragraph">String to be split.</param>
        /// <returns>IEnumerable of the words.</returns>
        protected virtual IEnumerable<string> SplitParagraphIntoWords(string paragraph)
        {
            // Words are runs of characters outside the excluded set. Apostrophes and digits are
            // not excluded, so "don't" and "3rd" each count as one word.
            var matches = Regex.Matches(paragraph, Constants.WordcharPattern);

            // Distinct compares by exact value, so "Word" and "word" are checked separately.
            return matches.Select(x => x.Value).Distinct();
        }
    }
}
