/*
 * Localizes a text mesh on Start. Its font name is looked up as a key and, when translated,
 * swapped for a font from Resources/Fonts. Its text becomes the translation of the object's name,
 * and small fonts are enlarged by 1.2 on the 2y platform.
 */
using UnityEngine;

public class LocalizeString : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LocalizationManager.GetInstance();
        var text = GetComponent<tk2dTextMesh>();
        // GetText returns an untranslated key unchanged, so a different result means a replacement
        // font name is mapped.
        if(text.font.name != LocalizationManager.GetText(text.font.name))
        {
            var font = Resources.Load("Fonts/" + LocalizationManager.GetText(text.font.name), typeof(tk2dFont)) as tk2dFont;
            if(font != null)
            {
                text.font = font.data;
                text.LineSpacing = 0;
            }
        }
        text.text = LocalizationManager.GetText(transform.name);
        if(tk2dSystem.CurrentPlatform == "2y")
        {
            if(text.font.name.Contains("small"))
                text.scale *= 1.2f;
        }
        text.Commit();
	}
}
