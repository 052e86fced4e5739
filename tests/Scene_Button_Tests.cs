using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;
using static Test_Scene;

public class Scene_Button_Tests
{
    [Fact]
    public void Weapon_Valid_colours_a_known_weapon_green_and_an_unknown_one_red()
    {
        Scene scene = Started(Project_Folder);
        scene.calc.weapon_selections[0].text = "Braton Prime";
        scene.calc.weapon_selections[1].text = "Braton Primo";

        foreach (TMP_InputField field in scene.calc.weapon_selections.Take(2))
        {
            field.gameObject.GetComponent<Weapon_Valid>().Change_Colour();
        }

        Assert.Equal(Color.green, scene.calc.weapon_selections[0].gameObject.GetComponent<Image>().color);
        Assert.Equal(Color.red, scene.calc.weapon_selections[1].gameObject.GetComponent<Image>().color);
    }

    [Fact]
    public void A_mod_marked_as_missing_is_left_out_until_Renew()
    {
        Scene scene = Braton_Prime_Simmed();
        string first_mod = scene.Mod_Rows()[0];

        scene.calc.Text_Header.transform.Cast<Transform>().First().gameObject.GetComponent<Dont_Have>().no_mod();
        Assert.DoesNotContain(first_mod, scene.Mod_Rows());
        scene.calc.Set_Mod_List();
        Assert.DoesNotContain(first_mod, scene.Mod_Rows());

        scene.renew.Renew();
        scene.calc.Set_Mod_List();
        Assert.Contains(first_mod, scene.Mod_Rows());
    }

    [Fact]
    public void Quit_raises_quitting()
    {
        bool quitting = false;
        Application.quitting += () => quitting = true;

        new Scene().quit.quitt();

        Assert.True(quitting);
    }
}
