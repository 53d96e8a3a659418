/*
 * Loads Hunspell word lists per language and checks words or suggests replacements against them.
 * Each call goes through GetDictionary, which returns a cached WordList if there is one. Otherwise
 * it validates the language, reads the .aff and .dic files from the first provider that has them
 * and caches the result. The cache belongs to the instance, so under the transient registration
 * each new instance starts empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using EPiServer.Cms.TinyMce.SpellChecker.Helpers;
using EPiServer.ServiceLocation;
using EPiServer.Web.Hosting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.FileProviders;
using WeCantSpell.Hunspell;

namespace EPiServer.Cms.TinyMce.SpellChecker.Services
{
    /// <summary>
    /// Provides spell checking against Hunspell dictionaries.
    /// </summary>
    [ServiceConfiguration(typeof(ISpellCheckerDictionary), Lifecycle = ServiceInstanceScope.Transient)]
    public class SpellCheckerDictionary : ISpellCheckerDictionary
    {
        private readonly IWebHostEnvironment _webHostingEnvironment;

        private const string MODULENAME = "EPiServer.TinyMCESpellChecker";

        /// <summary>
        /// Created lazily by AddDictionary on the first load and keyed by the language exactly as
        /// given, so "en" and "EN" are separate entries.
        /// </summary>
        private ConcurrentDictionary<string, WordList> _dictionaryCollection;

        public SpellCheckerDictionary(IWebHostEnvironment webHostingEnvironment)
        {
            _webHostingEnvironment = webHostingEnvironment;
        }

        public virtual bool Spell(string word, string language)
        {
            return GetDictionary(language).Check(word);
        }

        public virtual IEnumerable<string> Suggest(string word, string language)
        {
            return GetDictionary(language).Suggest(word);
        }

        private WordList GetDictionary(string language)
        {
            language = !string.IsNullOrEmpty(language) ? language : "en";

            //Check from previously saved dictionaries.
            if (_dictionaryCollection != null && _dictionaryCollection.ContainsKey(language))
            {
                return _dictionaryCollection[language];
            }


            // The language becomes a folder name and a file name, so anything other than a single
            // segment, such as "../en" or "en/x", is rejected with the missing-file error.
            if (!IsSinglePathSegment(language))
            {
                throw new Exception("/tinymcespellchecker/error/affdicfilenotexist".Translate(language));
            }

            // For "sv" this gives Dictionaries/sv/sv.aff and Dictionaries/sv/sv.dic.
            var affPath = string.Format("Dictionaries/{0}/{0}.aff", language);
            var dicPath = string.Format("Dictionaries/{0}/{0}.dic", language);

            var fileProviders = new List<IFileProvider>();
            var modulePath = Path.Combine(_webHostingEnvironment.ContentRootPath, MODULENAME);

            // When present, the module folder under the content root is searched before the
            // embedded resources, so dictionaries placed there take precedence over the built-in
            // ones.
            if (Directory.Exists(modulePath)) // This will be true if the custom plug-in folder exists
            {
                fileProviders.Add(new MappingPhysicalFileProvider(@"/EPiServer/" + MODULENAME, "", modulePath)); //Allows modification of the dictionaries
            }

            fileProviders.Add(new EmbeddedFileProvider(typeof(SpellCheckerDictionary).Assembly));

            // The using declarations dispose both streams after the WordList has read them; a file
            // that cannot be found yields null and the exception below.
            using var affData = GetFileData(fileProviders, affPath);
            using var dicData = GetFileData(fileProviders, dicPath);

            if (affData == null || dicData == null)
            {

                throw new Exception("/tinymcespellchecker/error/affdicfilenotexist".Translate(language));
            }

            // CreateFromStreams takes the dictionary stream first and the affix stream second.
            var dictionary = WordList.CreateFromStreams(dicData, affData);
            AddDictionary(language, dictionary);
            return dictionary;
        }

        /// <summary>
        /// Rejects "." and "..", slashes, backslashes, colons and any character invalid in a file
        /// name; "en-US" passes.
        /// </summary>
        private static bool IsSinglePathSegment(string name)
        {
            return name != "." && name != ".."
                && name.IndexOfAny(new[] { '/', '\\', ':' }) < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private void AddDictionary(string language, WordList dictionary)
        {
            if (_dictionaryCollection == null)
            {
                _dictionaryCollection = new ConcurrentDictionary<string, WordList>();
            }
            _dictionaryCollection[language] = dictionary;
        }

        /// <summary>
        /// Returns an open stream from the first provider, in list order, whose file exists, or
        /// null if none has it; the caller disposes the stream.
        /// </summary>
        private Stream GetFileData(IEnumerable<IFileProvider> fileProviders, string filePath)
        {
            foreach (var fileProvider in fileProviders)
            {
                var fileInfo = fileProvider.GetFileInfo(filePath);
                if (fileInfo.Exists)
                {
                    return fileInfo.CreateReadStream();
                }
            }
            return null;
        }
    }
}
