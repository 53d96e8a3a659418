// Stand-in for the CMS host: the editor's settings, which the host reads, with the kept callbacks
// that it runs when it builds an editor's settings.
using System;
using System.Collections.Generic;

namespace EPiServer.Cms.TinyMce.Core
{
    public class TinyMceConfiguration
    {
        private readonly TinyMceSettings _default = new TinyMceSettings();

        public TinyMceSettings Default()
        {
            return _default;
        }
    }

    public class TinyMceSettings
    {
        public IDictionary<string, object> Settings { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Called with (settings, content, propertyName) when the host builds an editor's settings.
        /// </summary>
        public IDictionary<string, Action<TinyMceSettings, object, string>> ExternalPluginCallbacks { get; } = new Dictionary<string, Action<TinyMceSettings, object, string>>();

        public TinyMceSettings AddSetting(string key, object value)
        {
            Settings[key] = value;
            return this;
        }

        public TinyMceSettings AddExternalPlugin(string name, string url, Action<TinyMceSettings, object, string> callback)
        {
            if (!Settings.TryGetValue("external_plugins", out var plugins))
            {
                plugins = new Dictionary<string, string>();
                Settings["external_plugins"] = plugins;
            }
            ((IDictionary<string, string>)plugins)[name] = url;
            ExternalPluginCallbacks[name] = callback;
            return this;
        }

        public TinyMceSettings AppendToolbar(string button)
        {
            Settings.TryGetValue("toolbar", out var toolbar);
            Settings["toolbar"] = string.IsNullOrEmpty(toolbar as string) ? button : toolbar + " " + button;
            return this;
        }
    }
}
