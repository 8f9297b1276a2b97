/*
 * Covers local player profiles: the create, select, rename and delete dialogs, the Username label
 * that shows the current profile, and per-profile storage. Each profile gets a folder under the
 * data folder of the profile-scoped PlayerPrefs, and the current name is kept in Unity PlayerPrefs
 * under profileName. Switching profiles changes which scoped values are read. Dialogs are prefab
 * clones found by their (Clone) names. A Frame call separates each click from the next lookup, so
 * dialogs destroyed or spawned by the click have settled.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileTest : GameTest
{
	/// <summary>
	/// Builds Standalone/Profile/Username with a text mesh and updateProfileName. Tests read the
	/// returned mesh to see which profile name is shown.
	/// </summary>
	static tk2dTextMesh Username()
	{
		var name = new GameObject("Username");
		name.transform.parent = new GameObject("Profile").transform;
		name.transform.parent.parent = new GameObject("Standalone").transform;
		name.AddComponent<tk2dTextMesh>();
		name.AddComponent<updateProfileName>();
		return name.GetComponent<tk2dTextMesh>();
	}

	static GameObject Dialog(string name) => GameObject.Find(name + "(Clone)");
	static void Click(GameObject dialog, string item) => Host.Click(dialog.transform.FindChild(item).gameObject);
	static bool Shown(GameObject dialog, string item) => dialog.transform.FindChild(item).gameObject.activeSelf;
	/// <summary>
	/// The path where a profile's folder is expected, used to check that creating a profile makes
	/// its directory.
	/// </summary>
	static string Folder(string profile) => Path.Combine(PreviewLabs.PlayerPrefs.DataFolder(), profile);

	[Fact]
	public void AFirstPlayerCreatesTheirProfileAndSeesItListed()
	{
		tk2dTextMesh username = Username();
		var button = new GameObject("buttonProfile").AddComponent<ButtonSelectProfile>();
		// With no profiles, the select button opens CreateProfile. The dialog is prefilled with
		// the OS user name and its Cancel item is hidden.
		Host.Frame();
		GameObject create = Dialog("CreateProfile");
		Assert.Equal(System.Environment.UserName, create.GetComponentInChildren<tk2dUITextInput>().Text);
		Assert.False(Shown(create, "Cancel"));
		Host.Frame();
		Click(create, "OK");
		Host.Frame();
		Assert.True(Directory.Exists(Folder(System.Environment.UserName)));
		Assert.Equal(System.Environment.UserName, username.text);
		Assert.Null(Dialog("CreateProfile"));

		// Once one profile exists, the same button opens SelectProfile listing it instead.
		button.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Equal(System.Environment.UserName, Dialog("SelectProfile").GetComponentInChildren<profileButton>().profileName);
	}

	[Fact]
	public void OkShowsOnlyForANewName()
	{
		ProfileManager.CreateProfile("alice");
		Object.Instantiate(Resources.Load("Controls/CreateProfile"));
		Host.Frame();
		GameObject create = Dialog("CreateProfile");
		var edit = create.GetComponentInChildren<tk2dUITextInput>();
		Assert.False(Shown(create, "OK"));
		// Three inputs keep OK hidden and OKDisabled shown: a variant of an existing name that
		// differs only by case, a name of only spaces, and empty text. A new name shows OK, and
		// with a profile already present Cancel is shown too.
		foreach (string taken in new[] { "ALICE", "   ", "" })
		{
			Host.Type(edit, taken);
			Assert.False(Shown(create, "OK"));
			Assert.True(Shown(create, "OKDisabled"));
		}
		Host.Type(edit, "Bob");
		Assert.True(Shown(create, "OK"));
		Assert.True(Shown(create, "Cancel"));
	}

	[Fact]
	public void TheListShowsEveryProfileAndSelectsTheSavedOne()
	{
		tk2dTextMesh username = Username();
		foreach (var p in new[] { "a", "b", "c" }) ProfileManager.CreateProfile(p);
		PlayerPrefs.SetString("profileName", "b");
		var restart = Make("buttonRestart", default, typeof(buttonRestart));
		restart.tag = "Button";
		restart.SetActive(true);
		// Opening the list disables the tagged restart button until OK closes the dialog. Entries
		// sit 60 units apart going down from y 0, and only the saved profile b starts on. Clicking
		// c updates the label at once, and the stored profileName is checked after OK.
		Object.Instantiate(Resources.Load("Controls/SelectProfile"));
		Host.Frame();
		Assert.False(Field<bool>(restart.GetComponent<buttonRestart>(), "myEnable"));
		var buttons = Dialog("SelectProfile").GetComponentsInChildren<tk2dUIToggleButton>();
		Assert.Equal(new[] { 0f, -60f, -120f }, buttons.Select(b => b.transform.localPosition.y));
		Assert.Equal(new[] { "b" }, buttons.Where(b => b.IsOn).Select(b => b.name));
		Host.Click(buttons.First(b => b.name == "c").gameObject);
		Assert.Equal("c", username.text);
		Assert.Equal(new[] { "c" }, buttons.Where(b => b.IsOn).Select(b => b.name));
		Click(Dialog("SelectProfile"), "buttonOK");
		Host.Frame();
		Assert.Null(Dialog("SelectProfile"));
		Assert.Equal(("c", "c"), (username.text, PlayerPrefs.GetString("profileName")));
		Assert.True(Field<bool>(restart.GetComponent<buttonRestart>(), "myEnable"));

		// With twelve profiles (a, b, c and p0 to p8), the scroll area's content length is 12
		// times 60, which is 720. The Create item is absent.
		for (int i = 0; i < 9; i++) ProfileManager.CreateProfile("p" + i);
		Object.Instantiate(Resources.Load("Controls/SelectProfile"));
		Host.Run(2 / 60f);
		GameObject select = Dialog("SelectProfile");
		Assert.Equal(720, select.GetComponentInChildren<tk2dUIScrollableArea>().ContentLength);
		Assert.Null(select.transform.FindChild("Create"));
	}

	[Fact]
	public void RenameAndDeleteLeadBackToTheRightDialog()
	{
		tk2dTextMesh username = Username();
		ProfileManager.CreateProfile("a");
		ProfileManager.CreateProfile("b");
		PlayerPrefs.SetString("profileName", "b");
		Object.Instantiate(Resources.Load("Controls/SelectProfile"));
		Host.Frame();
		// Rename is prefilled with the current profile. OK writes the new name to the profile list
		// and the label, then leads back to SelectProfile.
		Click(Dialog("SelectProfile"), "Rename");
		Host.Frame();
		GameObject rename = Dialog("RenameProfile");
		Assert.Equal("b", rename.GetComponentInChildren<tk2dUITextInput>().Text);
		Host.Type(rename.GetComponentInChildren<tk2dUITextInput>(), "Bee");
		Click(rename, "OK");
		Host.Frame();
		Assert.Equal(new[] { "Bee", "a" }, ProfileManager.GetProfilesList().OrderBy(p => p, System.StringComparer.Ordinal));
		Assert.Equal("Bee", username.text);

		Host.Frame();
		// Cancel in DeleteProfile returns to SelectProfile, and the delete dialog names the
		// current profile. Deleting it leaves the other profile and SelectProfile. Deleting the
		// last profile opens CreateProfile without Cancel.
		Click(Dialog("SelectProfile"), "Delete");
		Host.Frame();
		Click(Dialog("DeleteProfile"), "Cancel");
		Host.Frame();
		Click(Dialog("SelectProfile"), "Delete");
		Host.Frame();
		Assert.Equal("Bee", Dialog("DeleteProfile").GetComponentInChildren<tk2dTextMesh>().text);
		Click(Dialog("DeleteProfile"), "OK");
		Host.Frame();
		Assert.Equal(new[] { "a" }, ProfileManager.GetProfilesList());
		Assert.NotNull(Dialog("SelectProfile"));

		Host.Frame();
		Click(Dialog("SelectProfile"), "Delete");
		Host.Frame();
		Click(Dialog("DeleteProfile"), "OK");
		Host.Frame();
		Assert.Empty(ProfileManager.GetProfilesList());
		Assert.False(Shown(Dialog("CreateProfile"), "Cancel"));
	}

	[Fact]
	public void EachProfileKeepsItsOwnProgress()
	{
		tk2dTextMesh username = Username();
		ProfileManager.CreateProfile("a");
		ProfileManager.CreateProfile("b");
		// UpdateName switches the current profile. A value set and flushed under a is written to
		// a's PlayerPrefs.txt. From b that value is not visible, so the default 0 is read, and it
		// comes back after switching to a again.
		username.SendMessage("UpdateName", "a");
		PreviewLabs.PlayerPrefs.SetInt("Scene2Enabled", 1);
		PreviewLabs.PlayerPrefs.Flush();
		username.SendMessage("UpdateName", "b");
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("Scene2Enabled", 0));
		Assert.Equal("b", PlayerPrefs.GetString("profileName"));
		username.SendMessage("UpdateName", "a");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("Scene2Enabled", 0));
		Assert.True(File.Exists(Path.Combine(Folder("a"), "PlayerPrefs.txt")));
	}
}
