// Stands in for Android's framework (Android.Content): shared preferences kept as Android keeps
// them, in shared_prefs/<name>.xml in the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    public interface ISharedPreferences
    {
        ICollection<string> GetStringSet(string p_key, ICollection<string> p_defValues);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutStringSet(string p_key, ICollection<string> p_values);
        bool Commit();
    }

    public class Context
    {
        public ISharedPreferences GetSharedPreferences(string p_name, FileCreationMode p_mode)
        {
            // Each call reads the file again into a new object, whereas Android hands back one
            // cached instance per name. Here an object made earlier does not see sets committed
            // through a later one.
            return new SharedPreferences(Path.Combine(AppContext.BaseDirectory, "shared_prefs", p_name + ".xml"));
        }
    }

    class SharedPreferences : ISharedPreferences
    {
        string m_path;
        Dictionary<string, HashSet<string>> m_sets = new Dictionary<string, HashSet<string>>();

        public SharedPreferences(string p_path)
        {
            m_path = p_path;

            if (File.Exists(p_path))
            {
                foreach (var set in XDocument.Load(p_path).Root.Elements("set"))
                {
                    m_sets[(string)set.Attribute("name")] = new HashSet<string>(set.Elements("string").Select(s => s.Value));
                }
            }
        }

        public ICollection<string> GetStringSet(string p_key, ICollection<string> p_defValues)
        {
            return m_sets.TryGetValue(p_key, out var set) ? set : p_defValues;
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        /// <summary>
        /// Collects changes apart from the preferences until Commit writes them all to the file.
        /// </summary>
        class Editor : ISharedPreferencesEditor
        {
            SharedPreferences m_preferences;
            Dictionary<string, HashSet<string>> m_changes = new Dictionary<string, HashSet<string>>();

            public Editor(SharedPreferences p_preferences)
            {
                m_preferences = p_preferences;
            }

            public ISharedPreferencesEditor PutStringSet(string p_key, ICollection<string> p_values)
            {
                // A null set throws here, whereas Android's editor removes the key.
                m_changes[p_key] = new HashSet<string>(p_values);
                return this;
            }

            public bool Commit()
            {
                foreach (var change in m_changes)
                {
                    m_preferences.m_sets[change.Key] = change.Value;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(m_preferences.m_path));
                new XDocument(new XElement("map", m_preferences.m_sets.Select(s =>
                    new XElement("set", new XAttribute("name", s.Key), s.Value.Select(v => new XElement("string", v))))))
                    .Save(m_preferences.m_path);
                return true;
            }
        }
    }
}
