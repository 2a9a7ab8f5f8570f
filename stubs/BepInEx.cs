// Stand-in for the BepInEx mod loader (not served): the plug-in attributes, the plug-in base class
// with its logger, and a config that is a real file, BepInEx/config/<GUID>.cfg under the current
// directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public readonly string GUID, Name;

        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInProcess : Attribute
    {
        public BepInProcess(string processName) { }
    }

    public abstract class BaseUnityPlugin
    {
        protected ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            var plugin = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile(Path.Combine("BepInEx", "config", plugin.GUID + ".cfg"));
            Logger = new ManualLogSource(plugin.Name);
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }

        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public class ConfigFile
    {
        private readonly string path;
        private readonly Dictionary<(string, string), string> written = new();
        private readonly List<(string section, string key, string description, object entry)> bound = new();

        /// <summary>Reads the <c>key = value</c> lines under each <c>[section]</c> of the file, if there is one.</summary>
        public ConfigFile(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;
            string section = null;
            foreach (var line in File.ReadAllLines(path).Select(l => l.Trim()))
            {
                int equals = line.IndexOf('=');
                if (line.StartsWith('[') && line.EndsWith(']'))
                    section = line[1..^1];
                else if (!line.StartsWith('#') && equals > 0)
                    written[(section, line[..equals].Trim())] = line[(equals + 1)..].Trim();
            }
        }

        /// <summary>
        /// Returns the entry already bound under this section and key; else binds one holding the value
        /// written in the file, or the default, and writes the file back with every entry bound so far.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description = null)
        {
            var old = bound.Find(e => e.section == section && e.key == key);
            if (old.entry != null)
                return (ConfigEntry<T>)old.entry;
            var entry = new ConfigEntry<T>
            {
                Value = written.TryGetValue((section, key), out var text)
                    ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture)
                    : defaultValue
            };
            bound.Add((section, key, description, entry));

            var lines = new List<string>();
            foreach (var group in bound.GroupBy(e => e.section))
            {
                lines.Add($"[{group.Key}]");
                foreach (var e in group)
                    lines.AddRange(["", $"## {e.description}", $"{e.key} = {e.entry}"]);
                lines.Add("");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return entry;
        }
    }
}
