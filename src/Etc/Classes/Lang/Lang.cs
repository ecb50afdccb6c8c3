/*
 * Loads localized strings from an XML text resource into a name-to-text table and returns them by
 * name. setLanguage must run before getString, and the constructor does this.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Xml;
using System.Collections;

namespace Etc.Classes.Lang {
    public class Lang {
        System.Collections.Hashtable Strings = null;

        public Lang(string path, string language) {
            setLanguage(path, language);
        }

        public void setLanguage(string file_name, string language)
        {
            TextAsset lang_text = Resources.Load<TextAsset>(file_name);

            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch external entities or DTDs while reading
            // the resource.
            doc.XmlResolver = null;
            doc.LoadXml(lang_text.text);

            Strings = new System.Collections.Hashtable();

            XmlElement root = doc.DocumentElement;
            // Only the first element whose tag equals the language name is read, and each of its
            // child nodes becomes one entry.
            XmlNodeList nodes = root.GetElementsByTagName(language)[0].ChildNodes;

            foreach (XmlNode node in nodes)
            {
                // Hashtable.Add throws if two children share a name.
                Strings.Add(node.Name, node.InnerText);
            }
        }
        
        public string getString(string name) {
            // An unknown name gives an empty string, not an exception.
            if (!Strings.ContainsKey(name)) {
                return string.Empty;
            }
            return Strings[name].ToString();
        }
    }
}
