using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fenrenix
{
    /// <summary>
    /// Settings store of one user: a plain text file named after the store, in the user's
    /// application-data folder, with one name=value line a setting. A name never written reads "".
    /// </summary>
    public class ConfigurationManager
    {
        private string path;
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public static ConfigurationManager GetConfigurationManager(string name)
        {
            ConfigurationManager config = new ConfigurationManager();
            config.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), name + ".txt");
            if (File.Exists(config.path))
            {
                // A value runs from the first '=' to the end of its line, so it may hold any
                // character but a line break.
                foreach (string line in File.ReadAllLines(config.path))
                {
                    int cut = line.IndexOf('=');
                    config.values[line.Substring(0, cut)] = line.Substring(cut + 1);
                }
            }
            return config;
        }

        public string Read(string name)
        {
            string content;
            if (values.TryGetValue(name, out content)) return content;
            return "";
        }

        public void Write(string name, string content)
        {
            values[name] = content;
        }

        public void Persist()
        {
            File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
        }

        // Forgets every setting and deletes the file, so the reset lasts without a Persist.
        public void clear()
        {
            values.Clear();
            File.Delete(path);
        }
    }
}
