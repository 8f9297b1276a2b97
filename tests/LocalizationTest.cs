/*
 * Tests localization against a languages.xml written to a temporary data folder. Text meshes and
 * GetText take the phrase of the chosen language, and a key with no phrase comes back as itself.
 * The language comes from a saved LANGUAGE preference or a currentLanguage element in the file,
 * and a system language with no entry still gets the English phrase. The start button swaps its
 * own sprite for a logo child until a languages file is present.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LocalizationTest : GameTest
{
	/// <summary>Points the data folder at a languages file whose phrases differ from their keys.</summary>
	void Languages(string extra = "")
	{
		// Each caller creates the Data folder under the test folder and sets Host.DataPath to it
		// before anything reads the languages file.
		Host.DataPath = Directory.CreateDirectory(Path.Combine(folder, "Data")).FullName;
		File.WriteAllText(Path.Combine(Host.DataPath, "languages.xml"), "<texts>" + extra +
			"<language name=\"English\"><phrase name=\"Play\" text=\"Play now\"/></language>" +
			"<language name=\"Russian\"><phrase name=\"Play\" text=\"Igrat\"/></language></texts>");
	}

	[Fact]
	public void TextsShowThePhraseOfTheSystemLanguage()
	{
		Languages();
		var label = Make("Play", default, typeof(tk2dTextMesh), typeof(LocalizeString));
		label.SetActive(true);
		Host.Frame();
		Assert.Equal("Play now", label.GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Play now", LocalizationManager.GetText("Play"));
		// No language defines "Quit", so GetText returns the key unchanged.
		Assert.Equal("Quit", LocalizationManager.GetText("Quit"));
	}

	[Fact]
	public void TheLanguageIsChosenBySavedChoiceSystemOrOverride()
	{
		Languages();
		// Japanese has no language element, yet the English phrase is returned.
		Host.Language = SystemLanguage.Japanese;
		LocalizationManager.GetInstance();
		Assert.Equal("Play now", LocalizationManager.GetText("Play"));

		// After Restart the preference folder stays, but the languages file is set up again before
		// the next manager is made.
		Restart();
		Languages();
		PlayerPrefs.SetString("LANGUAGE", "Russian");
		LocalizationManager.GetInstance();
		Assert.Equal("Igrat", LocalizationManager.GetText("Play"));

		Restart();
		Languages("<currentLanguage name=\"Russian\"/>");
		LocalizationManager.GetInstance();
		Assert.Equal("Russian", LocalizationManager.currentLanguage);
		Assert.Equal("Igrat", LocalizationManager.GetText("Play"));
	}

	[Fact]
	public void TheStartButtonShowsTheLogoOfTheLanguageWhenThereIsOne()
	{
		var button = Make("buttonStart", new Vector3(1024, 700), typeof(tk2dSprite), typeof(buttonStart));
		button.SetActive(true);
		// Before any languages file is set up, the button's own sprite is gone after these frames
		// and a child named Sprite, placed 300 below the button, shows the logo.
		Host.Run(2 / 60f);
		Assert.Null(button.GetComponent<tk2dSprite>());
		var logo = button.transform.FindChild("Sprite");
		Assert.NotNull(logo.GetComponent<tk2dSprite>());
		Assert.Equal(new Vector3(1024, 400), logo.position);

		Restart();
		Languages();
		button = Make("buttonStart", new Vector3(1024, 700), typeof(tk2dSprite), typeof(buttonStart));
		button.SetActive(true);
		Host.Run(2 / 60f);
		// Once the file exists, the button keeps its sprite and gets no child.
		Assert.NotNull(button.GetComponent<tk2dSprite>());
		Assert.Equal(0, button.transform.childCount);
	}
}
