/*
 * Tests of saving, restoring, cloud upload and download, mail, coupons, ranking, forum and server
 * info, run through a fresh Play scene. State flattens the chapter and stage, coins, diamonds,
 * warrior level, each tab's sorted piece tiers, best tier, total value and waiting book rewards,
 * and artifact levels into one string; tests compare that string before and after a reload. Server
 * writes the JSON file that the server-facing features read from the data folder. Fresh.Start
 * gives each test an empty folder, so saves from one test can't reach another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveCloudTests
{
    private static ParentComponent P()
    {
        return GameObject.Find("Play").GetComponent<ParentComponent>();
    }

    private static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Per tab the field's tiers, best tier, total and waiting book rewards; stage, coins, diamonds, levels.
    /// </summary>
    private static string State()
    {
        ParentComponent p = P();
        GameManager gm = p._gameManager;
        string s = p._generator._curChapter + "-" + p._generator._curStage + " " + gm._coin + " " + gm._diamond + " " + Get<WarriorUpgrade_Level>("WarriorLevel")._curLevel;
        for (int t = 0; t < 4; t++)
        {
            List<int> tiers = new List<int>();
            foreach (Transform piece in gm._tapForder[t].transform)
                if (piece.GetComponent<MouseEventEquip>() != null)
                    tiers.Add(piece.GetComponent<MouseEventEquip>()._tearLevel);
            // Tiers are sorted so the snapshot doesn't depend on where pieces lie in the folder.
            tiers.Sort();
            s += "\n" + string.Join(",", tiers) + " best " + p._equips[t]._maxMakeTearLevel + " total " + p._equips[t].GetComponent<PlayerWpState>()._totalValue + " ";
            foreach (GameObject reward in p._weaponBook[t]._reward)
                s += reward.activeSelf ? 1 : 0;
        }
        foreach (Artifact_03 a in Get<ArtifactManager>("ArtifactManager")._artifacts)
            s += " " + a._curLevel;
        return s;
    }

    private static void Server(string json)
    {
        // Single quotes become double quotes, so tests can write JSON without escaping.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayNANOO.json"), json.Replace('\'', '"'));
    }

    private static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    private const string Make = "send GameManager ClickMakeBtn";

    [Fact]
    public void PlayedGameComesBackAfterQuitTwice()
    {
        Fresh.Start("Play");
        // The 400-second wait lets the game run long enough to reach the book reward, warrior
        // upgrade and artifact purchase that follow.
        Fresh.Run(Make, "wait 1", Make, "wait 1", Make, "wait 400", "tap BookReward0_2", "send WarriorLevel ClickUpgrade", "tap ArtifactBuyBtn");
        Fresh.Run("send GameManager ClickMainBtn 1", Make, "wait 1", Make, "wait 1", "send GameManager AutoCombineButton 1", "wait 1");
        string played = State();
        Assert.Equal(2, P()._equips[1].GetComponent<PlayerWpState>()._totalValue);
        Assert.Equal(1, Get<WarriorUpgrade_Level>("WarriorLevel")._curLevel);
        Fresh.Run("quit", "load Play", "wait 0.05");
        // Reloading twice checks that a loaded save saves back unchanged.
        Assert.Equal(played, State());
        Fresh.Run("quit", "load Play", "wait 0.05");
        Assert.Equal(played, State());
    }

    [Fact]
    public void StartFlaggedForRestoreLoadsTheBackup()
    {
        Fresh.Start("Play");
        Fresh.Run(Make, "wait 1", Make, "wait 1", "send GameManager AutoCombineButton 0", "wait 1");
        string played = State();
        Fresh.Run("quit");
        // With the main save deleted and the restore flag set, the next start has to rebuild the
        // state from the backup.
        ES2.Delete("Save.txt");
        PlayerPrefs.SetInt("Save", 1);
        Fresh.Run("load Play", "wait 0.05");
        Assert.Equal(played, State());
        Fresh.Run("quit", "load Play", "wait 0.05");
        Assert.Equal(played, State());
        P()._generator._chapterMaxStage[0] = 5;
        Fresh.Run("tap Btn57", "wait 0.1");
        // The ranking line shows the best stage 5 after an empty name, hence the double space.
        Assert.Equal("1.  5", Get<Text>("Ranking0").text);
    }

    [Fact]
    public void AutosavePopUpTimeAwayAndDeleteAll()
    {
        Fresh.Start("Play");
        ES2.Save(35, "Save.txt?tag=SNUM");
        // A save counter of 35 is saved before the reload; after 301 s the autosave pop-up shows
        // and the counter is back to 0.
        Fresh.Run("wait 0.05", "load Play", "wait 301");
        Assert.True(Shown("LoadText3"));
        Assert.Equal(0, ES2.Load<int>("Save.txt?tag=SNUM"));

        Fresh.Run("pause");
        // The end time is set three days back while paused, so resuming counts the time away.
        ES2.Save(DateTime.Now.AddDays(-3).ToString(), "Save.txt?tag=ET");
        Fresh.Run("resume");
        ParentComponent p = P();
        // The expected offline coins use 86400 s, one day, even though three days have passed.
        double coin = Math.Round(86400 / p._generator._regenDelayTime * p._gameManager._totalCoin);
        Assert.Equal(p.GetComponent<BigNumber>().ChangeBigNumber(coin), Get<Text>("OffCoinText").text);

        Fresh.Run("send SaveLoadData DeleteAll", "tap Btn47", "wait 0.1");
        Assert.True(Shown("LoadText1"));
        Fresh.Run("quit");
        // After DeleteAll and a quit, neither the main save nor the backup file is left.
        Assert.False(ES2.Exists("Save.txt") || ES2.Exists("ExtraSave01.txt"));
    }

    [Fact]
    public void CloudSaveThenLoadBringsTheUploadBack()
    {
        Fresh.Start("Play");
        Fresh.Run(Make, "wait 1", "tap Btn47", "wait 0.1");
        Assert.True(Shown("LoadText1"));
        string uploaded = State();
        // Btn47 uploads and Btn48 downloads; the piece made between them must be gone two seconds
        // after the download.
        Fresh.Run(Make, "wait 1", "tap Btn48", "wait 0.1");
        Assert.True(Shown("LoadText2"));
        Fresh.Run("wait 2");
        Assert.Equal(uploaded, State());
        // A new run in the same folder starts signed out.
        Fresh.Run(Make, "wait 1", "quit");
        // Resetting the engine without Fresh.Start keeps the same data folder, so the second run
        // reads the upload from it.
        PlayerLoop.Reset();
        Scenes.Register();
        Fresh.Run("load Play", "wait 0.05", "tap Btn48", "wait 2.2");
        Assert.Equal(uploaded, State());
    }

    [Fact]
    public void FailedSignInShowsFailPopUpOrSavesUnderTheUuidWhenTesting()
    {
        Fresh.Start("Play");
        ES2.Save("u-1", "Save.txt?tag=UUID");
        Social.authenticateFails = true;
        Fresh.Run("tap Btn47");
        bool failShown = Shown("FailText5");
        // With _test set, a failed sign-in saves under the stored UUID into the server file.
        Get<RenreViaManager>("RenreViaManager")._test = true;
        Fresh.Run("tap Btn47", "wait 0.1");
        Social.authenticateFails = false;
        Assert.True(failShown);
        Assert.Contains("\"u-1\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayNANOO.json")));
    }

    [Fact]
    public void MailboxListsAndGrantsMails()
    {
        Fresh.Start("Play");
        Server("{'postbox':[{'uid':'a','item_code':'opendia','item_count':50,'expire_sec':190000,'message':'Hi'},{'uid':'b','item_code':'buff','item_count':30,'expire_sec':7200}]}");
        Fresh.Run("tap Btn4", "wait 0.1");
        Transform list = Get<Transform>("MailContent");
        Assert.Equal(2, list.childCount);
        // 190000 s is 2 days, 4 hours and 2800 s, shown as "2d 4h".
        Assert.Equal("2d 4h", list.GetChild(0).GetComponent<Mail>()._limitTimeText.text);

        // Mail objects are found by their clone names; claiming the diamond mail adds 50 diamonds
        // and removes it from the list.
        Fresh.Run("send Mail0(Clone) ClickGetBtn", "wait 0.1");
        Assert.Equal(50, P()._gameManager._diamond);
        Assert.Equal(1, list.childCount);
        Fresh.Run("send Mail2(Clone) ClickGetBtn", "wait 0.1");
        Assert.True(Shown("ShopBuffIcon"));

        Server("{'postbox':[{'uid':'c','item_code':'buff','item_count':30,'expire_sec':7200}]}");
        // A second buff mail while a buff is running shows the buff mail text.
        Fresh.Run("tap Btn4", "wait 0.1", "send Mail2(Clone) ClickGetBtn", "wait 0.1");
        Assert.True(Shown("BuffMailText0"));
    }

    [Fact]
    public void CouponRankingAndForum()
    {
        Fresh.Start("Play");
        ES2.Save("u-1", "Save.txt?tag=UUID");
        ES2.Save("Me", "Save.txt?tag=NickName");
        Server("{'coupons':{'GIFT':{'item_code':'coin','item_count':9,'expire_sec':3600}},'forum':[{'title':'News','summary':'Open'}]}");
        Fresh.Run("send CouponText set_text GIFT", "tap Btn55", "wait 0.2");
        Assert.Equal("9 Coins", Get<Text>("MailCount").text);
        // Entering the same coupon again shows fail text 1.
        Fresh.Run("tap Btn55", "wait 0.1");
        Assert.True(Shown("FailText1"));

        Fresh.Run("tap Btn57", "wait 0.2");
        Assert.Equal("1. Me 0", Get<Text>("Ranking0").text);
        Fresh.Run("tap Btn5", "wait 0.1");
        Assert.Equal("Open", Get<Text>("ForumText").text);
        Fresh.Run("tap Btn53");
        Assert.False(Shown("ForumPopUp"));
    }

    [Fact]
    public void ServerInfoIsReadAtStart()
    {
        Fresh.Start("Play");
        string info = "{'service':{'aos':{'block_version':'10','update':true,'latest_version':12}},'ad':[{'ad':'v','service':true,'probability':40}],"
            + "'crosspromotion':{'probability':100,'en_US':[{'package':'p','probability':100,'image':'i','image_width':'1','image_height':'1'}]}}";
        // Each inner quote becomes \' and then, through Server's replace, \", so the game info
        // survives as a string inside the storage JSON.
        Server("{'storage':{'NANOO_GAME_INFO':'" + info.Replace("'", "\\'") + "'}}");
        // The reload makes the start read the written server info.
        Fresh.Run("wait 0.05", "load Play", "wait 0.1");
        ObraNix.Plugin plugin = Get<ObraNix.Plugin>("ObraNix");
        Assert.True(plugin.GetBlock() && plugin.GetUpdate());
        Assert.Equal(40, plugin.GetADPercent("v"));
        Assert.Equal("p", plugin.GetCrossPromotion()["package"]);
    }
}
