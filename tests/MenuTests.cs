/*
 * Tests that tap through the main and option menus, buy a warrior, apply the tall-screen layout
 * and run library types, using the host's scripted commands and static fields such as
 * Social.authenticateFails and Screen.height. Root finds the Play object's ParentComponent on each
 * call, so it stays valid after scene loads. The options test captures Console output to check
 * what the host reports for urls, achievements and notifications. Tests that change static host
 * state set it back in the same test, because tests run one after another in one process.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    private static ParentComponent Root()
    {
        return GameObject.Find("Play").GetComponent<ParentComponent>();
    }

    [Fact]
    public void MainButtonsOpenPanelsAndTabs()
    {
        Fresh.Start("Play");
        GameManager gm = Root()._gameManager;
        ClickPannel pannel = GameObject.Find("ClickPannel").GetComponent<ClickPannel>();
        // ClickPlayer is present on the main screen and is checked again after the other panels
        // close.
        Assert.NotNull(GameObject.Find("ClickPlayer"));
        Fresh.Run("send GameManager ClickMainBtn 2", "tap Btn3");
        // Main button 2 followed by Btn3 shows main panel 5 with book tab 2, and the first panel
        // and tab are hidden.
        Assert.True(gm._mainPanel[5].activeSelf && pannel._bookPanel[2].activeSelf);
        Assert.False(gm._mainPanel[0].activeSelf || pannel._bookPanel[0].activeSelf);
        Assert.Null(GameObject.Find("ClickPlayer"));
        Fresh.Run("tap Btn2", "tap Btn6", "tap Btn39");
        Assert.True(gm._moreMenu.activeSelf && pannel._optionPanel[1].activeSelf && pannel._backBtn.activeSelf);
        Fresh.Run("tap Btn40", "tap Btn52");
        Assert.False(pannel._backBtn.activeSelf);
        Assert.NotNull(GameObject.Find("StoryPopUp"));
        Fresh.Run("tap Btn7", "tap Btn2");
        // Closing the more menu with Btn7 and choosing Btn2 shows main panel 2 and tab folder 2.
        Assert.True(gm._mainPanel[2].activeSelf && gm._tapForder[2].activeSelf && !gm._moreMenu.activeSelf);
        Fresh.Run("send GameManager ClickMainBtn 3");
        Assert.NotNull(GameObject.Find("PetMark"));
        Fresh.Run("tap Btn1");
        Assert.Null(GameObject.Find("PetMark"));
        Assert.NotNull(GameObject.Find("ClickPlayer"));
    }

    [Fact]
    public void OptionsSaveAndOpenPages()
    {
        Fresh.Start("Play");
        PopUpManager pop = Root()._popUpManager;
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Sign-in fails only around Btn42, and the fail popup's state is read before later taps
        // can close it.
        Social.authenticateFails = true;
        Fresh.Run("tap Btn42");
        Social.authenticateFails = false;
        bool failed = pop._failText[5].activeSelf;
        Fresh.Run("tap Btn20", "tap Btn22", "wait 1", "tap Btn23", "tap Btn24",
            "tap Btn6", "tap Btn49", "tap Btn41", "tap Btn41", "tap Btn43", "tap Btn54");
        // Console output is restored before asserting, so a failed assertion doesn't leave it
        // redirected.
        Console.SetOut(console);
        string text = output.ToString();
        Assert.True(failed);
        Assert.False(Root()._optionManager._ratePopUp.gameObject.activeSelf);
        Assert.True(ES2.Exists("Save.txt?tag=Review") && ES2.Exists("Save.txt?tag=Alram") && ES2.Exists("Save.txt?tag=Visit0"));
        Assert.False(Root()._optionManager._visitMark[0].activeSelf);
        Assert.Contains("open url market://details?id=GAME_PACKAGE", text);
        Assert.Contains("report progress ACHIEVEMENT_3_1", text);
        Assert.Contains("notification in 86400", text);
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void CharacterPanelSelectsAndBuysWarriors()
    {
        Fresh.Start("Play");
        ParentComponent root = Root();
        PlayerState player = root._playerState;
        Fresh.Run("tap Btn69", "tap Btn70", "tap Btn72", "tap Btn73");
        Assert.True(root._gameManager._mainPanel[9].activeSelf && player._buyBtn.activeSelf);
        Assert.Equal(0, player._warriorId);
        // Without diamonds, the buy tap shows caution 1 and keeps warrior 0.
        Assert.True(root._popUpManager._cautionText[1].activeSelf);
        root._gameManager._diamond = 500;
        // The sword sprite is renamed so the test can check that the bought hero copies slot 0's
        // sprite into slot 1.
        root._equips[0]._objectSprite[0].sprite = new Sprite("Sword3");
        Fresh.Run("tap Btn73", "tap Btn72");
        Assert.Throws<ArgumentException>(() => Fresh.Run("tap Btn73"));
        // Buying the warrior takes 300 of the 500 diamonds.
        Assert.Equal(200, root._gameManager._diamond);
        Assert.False(player._buyBtn.activeSelf);
        Assert.Equal(1, player._warriorId);
        Assert.Equal(1, ES2.Load<int>("Save.txt?tag=ID"));
        Assert.NotNull(GameObject.Find("Hero1"));
        Assert.Null(GameObject.Find("Hero0"));
        Assert.Equal("Sword3", root._equips[0]._objectSprite[1].sprite.name);
    }

    [Fact]
    public void TallScreenTakesTallLayout()
    {
        // Screen.height is static host state, so the finally block restores 1920 for the tests
        // that follow.
        Screen.height = 2400;
        try
        {
            Fresh.Start("Intro");
            Assert.Equal(1.25f, GameObject.Find("TitleGroup").transform.localScale.x);
            Assert.Equal(0f, GameObject.Find("Canvas").GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight);
            Fresh.Run("load Select");
            Assert.Equal(-2.9f, GameObject.Find("Warrior0").transform.position.y);
            Fresh.Run("load Play");
            Assert.True(Root()._gameManager._s8Plus);
            Assert.Equal(2100f, GameObject.Find("SafeArea").GetComponent<SafeAreaController>()._bookPos[0].sizeDelta.y);
        }
        finally
        {
            Screen.height = 1920;
        }
    }

    [Fact]
    public void LibraryPiecesCopyAndGoThroughJson()
    {
        // EditorBoard is created by name through reflection from the assembly that holds SKUInfo.
        IBoard board = (IBoard)Activator.CreateInstance(typeof(SKUInfo).Assembly.GetType("EditorBoard"));
        board.SetText("code-123");
        Assert.Equal("code-123", GUIUtility.systemCopyBuffer);
        GUIUtility.systemCopyBuffer = "pasted";
        Assert.Equal("pasted", board.GetText());

        SKUInfo sku = new SKUInfo { productId = "dia_100", price = "$0.99", price_amount_micros = "990000" };
        // SaveToString's output has to read back through JsonUtility with the same fields.
        SKUInfo skuBack = JsonUtility.FromJson<SKUInfo>(sku.SaveToString());
        Assert.Equal("dia_100", skuBack.productId);
        Assert.Equal("990000", skuBack.price_amount_micros);

        MVCampaignArrayWrapper list = new MVCampaignArrayWrapper { objects = new[] { new MVCampaign { adId = "7", appName = "App" } } };
        MVCampaignTrack track = new MVCampaignTrack { campaign = list.objects[0], url = "https://example.invalid/t" };
        Assert.Equal("App", JsonUtility.FromJson<MVCampaignArrayWrapper>(JsonUtility.ToJson(list)).objects[0].appName);
        MVCampaignTrack trackBack = JsonUtility.FromJson<MVCampaignTrack>(JsonUtility.ToJson(track));
        Assert.Equal("7", trackBack.campaign.adId);
        Assert.Equal("https://example.invalid/t", trackBack.url);
    }
}
