/*
 * Lazily creates a single persistent manager object and loads one language's phrases from an XML
 * file into a static key-to-text table read by GetText and SetText. The language comes from the
 * LANGUAGE player pref, where Auto maps to the system language, with English as the fallback. On
 * Android the XML is a TextAsset resource, and elsewhere it is a file next to the application
 * data. Lookups return the key itself when there is no table or no entry.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;

using UnityEngine;

public class LocalizationManager : MonoBehaviour {
	/// <summary>
	/// Callers reach the manager through Instance, which adds the component to a new GameObject.
	/// </summary>
	private LocalizationManager() {}
	
    private static LocalizationManager instance = null;
	
	public static string currentLanguage = string.Empty;

    private static Hashtable hashTable;

    private static LocalizationManager Instance {
		get {
	        if (instance == null) {
                GameObject go = new GameObject("Localization manager ");
	        	instance = go.AddComponent(typeof(LocalizationManager)) as LocalizationManager;

				DontDestroyOnLoad(go);
				// LoadLanguageAuto calls GetInstance again, but instance is already set by then,
				// so this recursion stops there.
				LoadLanguageAuto();
	        }
	        return instance; 
		}
	} 

    public static LocalizationManager GetInstance() {
    	return Instance;
    }

	public static void LoadLanguageAuto() {
		currentLanguage = PlayerPrefs.GetString("LANGUAGE", "Auto");
		if( currentLanguage == "Auto") {
			currentLanguage = Application.systemLanguage.ToString();
			Debug.Log("Auto select language : " + currentLanguage);
		}
		else {
			Debug.Log("Select language : " + currentLanguage);
		}
		if(!LoadLanguage("languages",currentLanguage))
			LoadLanguage("languages","English");	
	}
    public static bool LoadLanguage(string fileName, string language) {
        // On first use this creates the manager and loads the auto-selected language, and the
        // requested language then replaces it.
        GetInstance();
        string path = Application.dataPath;
	    if (Application.platform == RuntimePlatform.IPhonePlayer) {
		    // On iPhone every "/Data" substring is removed from the path before the file name is
		    // appended.
		    path = path.Replace("/Data", String.Empty);
	    }
	    path = path + "/" + fileName + ".xml";

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        
        string xmlData = string.Empty;

        if (Application.platform == RuntimePlatform.Android) {
            path = fileName;
            TextAsset textRes = (TextAsset)Resources.Load(path, typeof(TextAsset));
    
            if(textRes == null) {
                Debug.Log(path + " file not found.");
                return false;
            }
            xmlData = textRes.text;
        } 
        else {
            if( File.Exists(path) == false) {
                Debug.LogError(path + " file not found.");
                return false;
            }

            StreamReader reader = new StreamReader(path); 
            xmlData = reader.ReadToEnd();
            reader.Close();
        }
        
        byte[] byteData = UTF8Encoding.UTF8.GetBytes(xmlData);
        MemoryStream memoryStream = new MemoryStream( byteData );
        memoryStream.Flush();
       	memoryStream.Position = 0;

		xmlDocument.Load(memoryStream);

        // A new table replaces the old one, so texts added through SetText are lost on reload.
        hashTable = new Hashtable();

        // If a texts/currentLanguage node exists, its name attribute overrides the requested
        // language.
        XmlNode currentLang = xmlDocument.SelectSingleNode("texts/currentLanguage");

        if (currentLang != null)
        {
            language = currentLang.Attributes["name"].Value;
            currentLanguage = language;
        }

        XmlNodeList nodeList = xmlDocument.SelectNodes("texts/language");

		foreach (XmlNode node in nodeList) {
            // This is a prefix match, and the first language element wins, so a request for
            // "English" also matches a name such as "EnglishUK".
            if(node.Attributes["name"].Value.StartsWith(language)) {
				foreach(XmlNode elem in node.ChildNodes) {
					if(elem.Name == "phrase") {
                        // Hashtable.Add throws if a phrase name appears twice within the language.
                        hashTable.Add(elem.Attributes["name"].Value, elem.Attributes["text"].Value);
					}
				}
                instance.name += language;
				Debug.Log("Language loaded OK. ");
				return true;
			}
		}
        // When no language matches, the table stays empty rather than null, so GetText returns the
        // keys unchanged.
        return false;
	}

    public static string GetText(string key)
    {
        if(hashTable == null)
            return key;
        if (hashTable.ContainsKey(key))
            return (string)hashTable[key];
        else 
            return key;
    }
    /// <summary>
    /// Before any load has created the table, SetText does nothing. After that it overwrites an
    /// existing key or adds a new one.
    /// </summary>
    public static void SetText(string key, string a_value)
    {
        if(hashTable == null)
            return;
        
        if (hashTable.ContainsKey(key))
            hashTable[key] = a_value;
        else
            hashTable.Add(key, a_value);
    }
    
}
