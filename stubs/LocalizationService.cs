// Stand-in for the CMS host: reads texts from a localization XML file, where a key such as
// "/a/b" is the element path under <languages><language id="en">.
using System;
using System.Linq;
using System.Xml.Linq;
using EPiServer.ServiceLocation;
using Microsoft.Extensions.DependencyInjection;

namespace EPiServer.Framework.Localization
{
    public class LocalizationService
    {
        private readonly XElement _language;

        public LocalizationService(string xmlPath)
        {
            _language = XDocument.Load(xmlPath).Root.Elements("language").First(x => (string)x.Attribute("id") == "en");
        }

        public static LocalizationService Current
        {
            get { return ServiceLocator.Current.GetRequiredService<LocalizationService>(); }
        }

        /// <summary>
        /// Returns the key itself when the file has no text for it.
        /// </summary>
        public virtual string GetString(string resourceKey)
        {
            var element = _language;
            foreach (var name in resourceKey.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                element = element?.Element(name);
            }
            return element?.Value ?? resourceKey;
        }
    }
}
