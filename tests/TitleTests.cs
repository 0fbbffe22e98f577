/*
 * Runs the Intro and Select scenes through Fresh scripts to check the language choice, the player
 * saves, the consent popup that gates PlayBtn, warrior selection, and the scene that each Play
 * press loads. Setup such as the system language, sign-in failure or ES2 saves is applied after
 * Fresh.Start and before the first wait.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void FirstStartSavesPlayerAsksConsentAndPlayOpensStory()
    {
        Fresh.Start("Intro");
        // Korean is stored as LangNum 1.
        Application.systemLanguage = SystemLanguage.Korean;
        Fresh.Run("wait 3");

        Assert.True(ES2.Exists("Save.txt?tag=UUID"));
        Assert.Equal(1, ES2.Load<int>("Save.txt?tag=LangNum"));
        Assert.Equal("Korean", LocalizationManager.CurrentLanguage);
        Assert.Equal("Player", ES2.Load<string>("Save.txt?tag=NickName"));
        Assert.Equal("local-user", ES2.Load<string>("Save.txt?tag=StID"));
        Assert.NotNull(GameObject.Find("ConsentPopUp"));
        // Pressing OK before agreeing saves no GDRP entry and keeps the popup open.
        Fresh.Run("send IntroManager ClickAgreeOKBtn");
        Assert.False(ES2.Exists("Save.txt?tag=GDRP"));
        Assert.NotNull(GameObject.Find("ConsentPopUp"));

        Fresh.Run("send IntroManager ClickAgreeBtn");
        Assert.NotNull(GameObject.Find("AgreeMark0"));
        Assert.NotNull(GameObject.Find("AgreeMark1"));
        // After both marks are set, OK saves GDRP as true, closes the popup and reveals PlayBtn.
        Fresh.Run("send IntroManager ClickAgreeOKBtn", "wait 2");
        Assert.True(ES2.Load<bool>("Save.txt?tag=GDRP"));
        Assert.Null(GameObject.Find("ConsentPopUp"));
        Assert.NotNull(GameObject.Find("PlayBtn"));

        // After 4 seconds the scene is still Intro with the bar past half, and Story is active by
        // 6 seconds.
        Fresh.Run("send IntroManager ClickPlayBtn", "wait 4");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("LoadingBar").GetComponent<Slider>().value > 0.5f);
        Fresh.Run("wait 2");
        Assert.Equal("Story", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UnlistedLanguageIsEnglishAndFailedSignInIsGuest()
    {
        Fresh.Start("Intro");
        // An unlisted language falls back to LangNum 0, and a failed sign-in gives the nickname
        // "Guest" with no StID saved.
        Application.systemLanguage = SystemLanguage.Unknown;
        Social.authenticateFails = true;
        Fresh.Run("wait 1");

        Assert.Equal(0, ES2.Load<int>("Save.txt?tag=LangNum"));
        Assert.Equal("Guest", ES2.Load<string>("Save.txt?tag=NickName"));
        Assert.False(ES2.Exists("Save.txt?tag=StID"));
    }

    [Fact]
    public void ReturningPlayerGetsSavedLanguageAndScene()
    {
        Fresh.Start("Intro");
        // Saved LangNum 2 selects French, a saved GDRP skips consent, and ScPro 3 makes Play open
        // the Play scene.
        ES2.Save(2, "Save.txt?tag=LangNum");
        ES2.Save(3, "Save.txt?tag=ScPro");
        ES2.Save(true, "Save.txt?tag=GDRP");
        Fresh.Run("wait 3");

        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.Null(GameObject.Find("ConsentPopUp"));
        Fresh.Run("send IntroManager ClickPlayBtn", "wait 6");
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ArrowSwitchesWarriorAndPlaySavesChoice()
    {
        Fresh.Start("Select");
        // The arrow swaps Warrior0 for Warrior1 with a smoke effect that is gone by 1.5 seconds,
        // and it hides RightBtn.
        Fresh.Run("send SelectManager ClickBtn");
        Assert.NotNull(GameObject.Find("Warrior1"));
        Assert.Null(GameObject.Find("Warrior0"));
        Assert.NotNull(GameObject.Find("Smoke"));

        Fresh.Run("wait 1.5");
        Assert.Null(GameObject.Find("Smoke"));
        Assert.Null(GameObject.Find("RightBtn"));
        Assert.NotNull(GameObject.Find("LeftBtn"));

        // Play saves warrior ID 1 and ScPro 2 before Tutorial loads.
        Fresh.Run("send SelectManager ClickPlayBtn", "wait 6");
        Assert.Equal(1, ES2.Load<int>("Save.txt?tag=ID"));
        Assert.Equal(2, ES2.Load<int>("Save.txt?tag=ScPro"));
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
    }
}
