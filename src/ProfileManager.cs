/*
 * Manages player profiles as subdirectories of one data folder, whose path comes from
 * PreviewLabs.PlayerPrefs.DataFolder(). Create, delete, rename and the existence checks build the
 * path as folder plus slash plus name. They test it with Directory.Exists before acting and report
 * the outcome through a bool and a Debug.Log line. GetProfilesList returns the subdirectory names,
 * and the forbidden lists add ten space-only names to them for the create dialog to reject.
 */
using UnityEngine;
using System.IO;
using System;

public class ProfileManager : MonoBehaviour 
{
	
    public static bool CreateProfile(string profileName)
    {	    	    	   
		// Determine whether the directory exists.
        if (Directory.Exists(DataFolder()+"/"+profileName)) 
        {
            Debug.Log("Profile "+profileName+" exist.");
            return false;
        }

        Directory.CreateDirectory(DataFolder()+"/"+profileName);
        Debug.Log("Profile "+profileName+" created.");
        
        return true;    
    }
    
    public static bool DeleteProfile(string profileName)
    {	    	    	       
       
       string FolderWithOtherSave = DataFolder()+"/"+profileName;
		// Determine whether the directory exists.
		
		
        if (Directory.Exists(FolderWithOtherSave)) 
        {
            Directory.Delete(FolderWithOtherSave, true);
            Debug.Log("Profile "+profileName+" deleted.");
            return true;
        }
        else
        {
        	Debug.Log("Profile "+profileName+" is not exist.");
            return false;
        }
        
        
               
    }
    
    private static string DataFolder()
    {
     return PreviewLabs.PlayerPrefs.DataFolder();
    }
    
    public static bool RenameProfile(string oldProfileName, string newProfileName)
    {	    	    	   
       string FolderWithOtherSave = DataFolder()+"/"+oldProfileName;
       string NewFolder = DataFolder()+"/"+newProfileName;
		// Determine whether the directory exists.
        if (Directory.Exists(FolderWithOtherSave)) 
        {                
	      // The target is checked only after the source exists, so a missing source reports "No
	      // Profile" even when the target name is also taken.
	      if(Directory.Exists(NewFolder)) 
	      {
	            Debug.Log("Profile "+newProfileName+" exist.");
	            return false;
	      }
          Directory.Move(FolderWithOtherSave, NewFolder);
          Debug.Log("Profile "+oldProfileName+" renamed to "+newProfileName);
          return true;
        }
        else
        {
        	Debug.Log("No Profile "+oldProfileName);
            return false;
        }
        
        
               
    }
    
    public static string[] GetProfilesList()
    {
	    string FolderWithOtherSaves =  DataFolder();
	    
	    DirectoryInfo dir = new DirectoryInfo(FolderWithOtherSaves);
		// Only direct subdirectories count as profiles; files in the data folder are ignored.
		DirectoryInfo[] subdirs = dir.GetDirectories();
		string[] list = new string[subdirs.Length];
		
		int i = 0;
		
		foreach (DirectoryInfo subdir in subdirs)
		{
			list[i] = subdir.Name;
			i++;
		}
		
		return list;
    }
    public static string[] GetForbiddenProfiles()
    {
    return CombineProfiles(GetProfilesList(), FillSpaceProfiles());
    }
    
 public static string[] GetLowerForbiddenProfiles()
    {
    string[] list = GetForbiddenProfiles();  
    // This lowercases in place on the new array from GetForbiddenProfiles, so callers can compare
    // it against a lowercased input.
    for(int i = 0; i < list.Length; i++)
    {list[i] = list[i].ToLower();}  
    return list;   
    }   
    
 public static string[] FillSpaceProfiles()
    {
    // Produces runs of one to ten spaces: entry 0 is one space and entry 9 is ten, so a name made
    // only of up to ten spaces is forbidden.
    string[] list = new string[10];
    string spaces = string.Empty;
    for(int i = 0; i < 10; i++)
    {
    spaces += ' ';
    list[i] = spaces;  
    }  
    return list;   
    }    
    
    public static string[] CombineProfiles(string[] a, string[] b)
    {
    	 // The result holds a, then b; for example, 3 profiles and 10 space entries give 13 slots.
    	 string[] list = new string[a.Length + b.Length];
         Array.Copy(a, list, a.Length );
         Array.Copy(b, 0, list, a.Length, b.Length);
         return list;
    }
    
    public static bool isProfileExist(string profileName)
    {	    	    	   
    string FolderWithOtherSave = DataFolder()+"/"+profileName;
    
    
        if (Directory.Exists(FolderWithOtherSave)) 
        {
            Debug.Log("Profile "+profileName+" exist.");
            return true;
        }
        
        Debug.Log("Profile "+profileName+" is not exist.");
        return false;    
    }
    
    public static string GetCurrentProfileFolder()
    {
    	// The current profile name is read from Unity's PlayerPrefs under the key Profile.
    	string profileName = PlayerPrefs.GetString("Profile");
    	return GetProfileFolder(profileName);
    }
    
    public static string GetProfileFolder(string profileName)
    {
    string FolderWithOtherSave = DataFolder()+"/"+profileName;
    
        if (Directory.Exists(FolderWithOtherSave)) 
        {
            Debug.Log("Profile "+profileName+" exist.");
            return FolderWithOtherSave;
        }
        
        Debug.Log("Profile "+profileName+" is not exist.");
        // A missing profile falls back to the data root instead of failing, so callers always get
        // a path.
        return DataFolder();  
    }
    
    private static ProfileManager instance;
}
