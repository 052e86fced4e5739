using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The tests share the working folder, standard output and PlayerPrefs, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Test_Scene
{
    public static readonly string Project_Folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src"));
    public const string Weapon_Header = "Name,Type,CritChance,CritMultiplier,FireRate,Multishot,MagazineSize,ReloadTime,StatusChance,Impact,Puncture,Slash,Heat,Cold,Electric,Toxin,Gas,Viral,Corrosive,Blast,Magnetic,Radiation,TrueDamage,VoidDamage,trigger\n";
    public const string Mod_Header = "Name,Effect 1,Value 1,Effect 2,Value 2,Effect 3,Value 3,Cost\n";

    // Keeps the tests' PlayerPrefs apart from the user's
    [ModuleInitializer]
    public static void Own_Config_Folder()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("config").FullName);
    }

    // A Unity project folder of the test's own, with these files in Assets/Resources
    public static string Scratch_Project(params (string name, string text)[] files)
    {
        string folder = Directory.CreateTempSubdirectory("project").FullName;
        Directory.CreateDirectory(Path.Combine(folder, "Assets", "Resources"));
        foreach ((string name, string text) in files)
        {
            File.WriteAllText(Path.Combine(folder, "Assets", "Resources", name + ".csv"), text);
        }
        return folder;
    }

    // The scene as the start builds it, started in the given project folder
    public static Scene Started(string folder)
    {
        Directory.SetCurrentDirectory(folder);
        Scene scene = new Scene();
        scene.Start();
        return scene;
    }

    // The sim clicked in the started scene for Braton Prime against Corpus Crewman, with four mod slots
    public static Scene Braton_Prime_Simmed()
    {
        Scene scene = Started(Project_Folder);
        scene.calc.weapon_selections[0].text = "Braton Prime";
        scene.calc.foe_selection.value = 4;
        scene.calc.mod_slots.text = "4";
        scene.calc.Set_Mod_List();
        return scene;
    }
}
