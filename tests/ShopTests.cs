/*
 * Drives the Play scene through Fresh command scripts to check the shop and reward economy: coin
 * box pricing, a timed shop buff, an ad buff, the stork treasure video, offline coins and paid
 * products. Each test sets a known diamond balance, then asserts on GameManager fields, UI objects
 * and ES2 saves. Static flags such as MobvistaManager.watchToEnd and Store.paid are restored in
 * finally blocks.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Overwrites the diamond balance after the scene starts, so each test's diamond arithmetic
    /// starts from a known amount.
    /// </summary>
    private static ParentComponent Play(double diamond)
    {
        Fresh.Start("Play");
        ParentComponent parent = GameObject.Find("Play").GetComponent<ParentComponent>();
        parent._gameManager._diamond = diamond;
        return parent;
    }

    [Fact]
    public void CoinBoxFollowsStagesAndSpendsDiamonds()
    {
        ParentComponent p = Play(60);
        GameManager gm = p._gameManager;
        Fresh.Run("send GameManager ClickMainBtn 4");
        Assert.Equal("2.90A", GameObject.Find("CoinBoxCoin").GetComponent<Text>().text);
        Assert.Equal(p.GetComponent<CheckPriceColor>()._notBuyColor, GameObject.Find("ShopBuffBtnImage").GetComponent<Image>().color);
        // Raising the first chapter's max stage to 10, then switching to tab 0 and back to 4,
        // recomputes the coin box reward from "2.90A" to "4.60A".
        p._generator._chapterMaxStage[0] = 10;
        Fresh.Run("send GameManager ClickMainBtn 0", "send GameManager ClickMainBtn 4");
        Assert.Equal("4.60A", GameObject.Find("CoinBoxCoin").GetComponent<Text>().text);

        // Diamonds drop from 60 to 10, so the box costs 50, and coins become 4600, shown as
        // "4.60A".
        Fresh.Run("send CoinBox CheckPrice", "wait 1");
        Assert.Equal(4600, gm._coin);
        Assert.Equal("4.60A", gm._coinText.text);
        Assert.Equal(10, ES2.Load<double>("Save.txt?tag=Dia"));
        Assert.Equal(p.GetComponent<CheckPriceColor>()._notBuyColor, GameObject.Find("CoinBoxBtn").GetComponent<Image>().color);

        // A second purchase with only 10 diamonds shows the caution text and adds no coins.
        Fresh.Run("send CoinBox CheckPrice");
        Assert.True(p._popUpManager._cautionText[1].activeSelf);
        Assert.Equal(4600, gm._coin);
    }

    [Fact]
    public void ShopBuffRunsExtendsAndEnds()
    {
        ParentComponent p = Play(1000);
        // Seeds the local postbox with one "buff" mail of item_count 30, and collecting it starts
        // the shop buff.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayNANOO.json"),
            "{\"postbox\":[{\"uid\":\"1\",\"item_code\":\"buff\",\"item_count\":30,\"expire_sec\":60}]}");
        Fresh.Run("send GameManager ClickMainBtn 4", "tap Btn4", "wait 1", "send Mail2(Clone) ClickGetBtn", "wait 1");
        ShopBuff buff = GameObject.Find("ShopBuff").GetComponent<ShopBuff>();
        // About 30 × 60 = 1800 remains, less the elapsed time.
        Assert.InRange(buff._shopBuffIcon._remainTime, 1790, 1800);
        Assert.Throws<ArgumentException>(() => Fresh.Run("tap Btn37"));
        Assert.Equal(5f, p._gameManager._autoMakeOnOff._delayTime);

        // Forcing 181 and waiting 3 opens the extension popup. The discount costs 150 (1000 → 850)
        // and adds 3600, giving about 178 + 3600 = 3778.
        buff._shopBuffIcon._remainTime = 181;
        Fresh.Run("wait 3");
        Assert.True(p._popUpManager._buffPopUp[0].gameObject.activeSelf);
        Fresh.Run("tap ShopBuffDisCount");
        Assert.Equal(850, p._gameManager._diamond);
        Assert.InRange(buff._shopBuffIcon._remainTime, 3770, 3780);

        // With 3 left, waiting 5 ends the buff: the icon hides, the buy button returns and the
        // delay goes back from 5 to 10.
        buff._shopBuffIcon._remainTime = 3;
        Fresh.Run("wait 5");
        Assert.False(buff._shopBuffIcon.gameObject.activeSelf);
        Assert.True(buff._buyBtn.activeSelf);
        Assert.Equal(10f, p._gameManager._autoMakeOnOff._delayTime);

        // Rebuying costs 300 (850 → 550) and starts a fresh 3600 countdown.
        Fresh.Run("tap Btn37", "wait 1");
        Assert.Equal(550, p._gameManager._diamond);
        Assert.InRange(buff._shopBuffIcon._remainTime, 3590, 3600);
        Assert.Equal(5f, p._gameManager._autoMakeOnOff._delayTime);
    }

    [Fact]
    public void AdBuffEndsByItsTimer()
    {
        ParentComponent p = Play(0);
        // A 5-second ad buff still holds the delay at 5 after 4 seconds. After 6 seconds the icon
        // is gone and the delay is 10.
        Fresh.Run("send AdMakeDouble StartTimerCountCoroutine 5", "wait 4");
        Assert.Equal(5f, p._gameManager._autoMakeOnOff._delayTime);
        Fresh.Run("wait 2");
        Assert.Null(GameObject.Find("AdBuffIcon"));
        Assert.Equal(10f, p._gameManager._autoMakeOnOff._delayTime);
    }

    [Fact]
    public void StorkOpensTreasureAndVideoPays()
    {
        ParentComponent p = Play(0);
        GameManager gm = p._gameManager;
        StorkMove stork = GameObject.Find("StorkMove").GetComponent<StorkMove>();
        Assert.Throws<ArgumentException>(() => Fresh.Run("tap Btn18"));
        Assert.Throws<ArgumentException>(() => Fresh.Run("tap Btn19"));
        Fresh.Run("wait 121");
        Assert.True(stork._stork.gameObject.activeSelf);
        Fresh.Run("tap Btn19");
        Assert.False(stork._stork.gameObject.activeSelf);
        Assert.True(stork._treasurePopUp.gameObject.activeSelf);

        double coin = gm._coin;
        Fresh.Run("tap Btn18");
        Assert.Equal(coin + gm._totalCoin * 10, gm._coin);

        // An unfinished video shows the failure text and pays nothing.
        MobvistaManager.watchToEnd = false;
        try
        {
            Fresh.Run("tap Btn18");
        }
        finally
        {
            MobvistaManager.watchToEnd = true;
        }
        Assert.True(p._popUpManager._failText[0].activeSelf);
        Assert.Equal(coin + gm._totalCoin * 10, gm._coin);
        Fresh.Run("wait 1");
        Assert.False(stork._treasurePopUp.gameObject.activeSelf);

        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Fresh.Run("tap Btn29", "tap Btn25");
        Console.SetOut(console);
        Assert.Contains("show offerwall", output.ToString());
        Assert.Contains("show ad AD_QuitGame", output.ToString());
    }

    [Fact]
    public void OfflineCoinsCollectedOnceOrDoubled()
    {
        ParentComponent p = Play(0);
        GameManager gm = p._gameManager;
        Fresh.Run("wait 1");
        // Per-second income is _totalCoin divided by the regen delay.
        double perSecond = gm._totalCoin / p._generator._regenDelayTime;
        double coin = gm._coin;
        Assert.Throws<ArgumentException>(() => Fresh.Run("tap Btn27"));
        // A 100-second pause pays about 100 × perSecond, with two seconds of slack. The second
        // Btn27 tap adds nothing.
        Fresh.Run("pause", "wait 100", "resume", "tap Btn27", "tap Btn27");
        Assert.InRange(gm._coin - coin, 100 * perSecond, 102 * perSecond);

        // After reloading, the new GameManager must be looked up again, and Btn28 pays double, 200
        // to 204 × perSecond.
        Fresh.Run("pause", "wait 100", "load Play", "wait 1");
        gm = GameObject.Find("Play").GetComponent<ParentComponent>()._gameManager;
        Assert.True(GameObject.Find("OffLinePopUp").activeSelf);
        coin = gm._coin;
        Fresh.Run("tap Btn28");
        Assert.InRange(gm._coin - coin, 200 * perSecond, 204 * perSecond);
    }

    [Fact]
    public void ProductGrantsDiamondsOnlyWhenPaid()
    {
        ParentComponent p = Play(0);
        Fresh.Run("send GameManager ClickMainBtn 4", "tap Btn30");
        Assert.True(p._popUpManager._failText[1].activeSelf);
        Assert.Equal(0, p._gameManager._diamond);

        // Only with Store.paid set does Btn30 grant 100 diamonds and save them under the Dia tag.
        Store.paid = true;
        try
        {
            Fresh.Run("tap Btn30");
        }
        finally
        {
            Store.paid = false;
        }
        Assert.Equal(100, p._gameManager._diamond);
        Assert.Equal(100, ES2.Load<double>("Save.txt?tag=Dia"));
    }
}
