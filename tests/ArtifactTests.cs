/*
 * xUnit tests that drive the game through the Fresh host with text commands ("wait", "tap",
 * "send", "load") and then check component fields, on-screen texts and saved values read back
 * through ES2. Play starts the "Play" scene, waits one second so its objects are built, and then
 * overwrites the game manager's diamonds and coins, so each test begins with a known balance. The
 * artifact tests cover the price of a roll, which artifacts can be rolled at which warrior level,
 * the bonuses of fully levelled artifacts, and saving to local storage and the cloud dictionary.
 * The last test covers the warrior level upgrade.
 */
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArtifactTests
{
    /// <summary>
    /// The balances are set after the one-second wait, so they replace whatever the scene loaded
    /// from the save.
    /// </summary>
    private static ParentComponent Play(double diamond, double coin)
    {
        Fresh.Start("Play");
        Fresh.Run("wait 1");
        ParentComponent parent = GameObject.Find("Play").GetComponent<ParentComponent>();
        parent._gameManager._diamond = diamond;
        parent._gameManager._coin = coin;
        return parent;
    }

    private static Artifact_03[] Artifacts()
    {
        return GameObject.Find("ArtifactManager").GetComponent<ArtifactManager>()._artifacts;
    }

    [Fact]
    public void RollSpendsFifteenDiamondsAndShowsTheArtifact()
    {
        ParentComponent parent = Play(20, 0);
        Fresh.Run("tap ArtifactBuyBtn");

        // 20 − 15 = 5, so one roll costs 15 diamonds, and the new balance is saved under the tag
        // Dia.
        Assert.Equal(5, parent._gameManager._diamond);
        Assert.Equal(5, ES2.Load<double>("Save.txt?tag=Dia"));
        // Before the roll every artifact is at level 0, so the one now at level 1 is the one that
        // was rolled.
        Artifact_03 rolled = System.Array.Find(Artifacts(), a => a._curLevel == 1);
        Assert.Equal(rolled._name.text, GameObject.Find("ArtifactName").GetComponent<Text>().text);
        Assert.Equal(1, ES2.Load<int>("Save.txt?tag=" + rolled._saveName + rolled._saveNum));

        // A second tap with only 5 diamonds must leave the balance unchanged and show the caution
        // text instead.
        Fresh.Run("tap ArtifactBuyBtn");
        Assert.Equal(5, parent._gameManager._diamond);
        Assert.NotNull(GameObject.Find("CautionText1"));
    }

    private static string Price()
    {
        return GameObject.Find("ArtifactPrice").GetComponent<Text>().text;
    }

    [Fact]
    public void BelowLevel25TheFirstThreeAreNeverRolledAndTheirRangeMaxedShowsMaxUntilLevel25()
    {
        Play(2600, 0);
        Assert.Equal("15", Price());
        // 170 rolls × 15 = 2550 diamonds, which leaves 50 of the 2600, as the check after the
        // reload confirms. That is enough rolls to max every artifact that can be rolled below
        // level 25.
        for (int i = 0; i < 170; i++)
            Fresh.Run("tap ArtifactBuyBtn");

        Artifact_03[] artifacts = Artifacts();
        Assert.Equal(0, artifacts[0]._curLevel + artifacts[1]._curLevel + artifacts[2]._curLevel);
        Assert.Equal("Max", Price());
        // Once the price shows "Max", the test expects a tap on the buy button to throw
        // ArgumentException.
        Assert.Throws<System.ArgumentException>(() => Fresh.Run("tap ArtifactBuyBtn"));
        // A free roll by mail rolls nothing once the range is maxed.
        File.WriteAllText(Application.persistentDataPath + "/PlayNANOO.json", "{\"postbox\":[{\"uid\":\"a\",\"item_code\":\"artifactTry\",\"item_count\":1,\"expire_sec\":60}]}");
        Fresh.Run("tap Btn4", "wait 0.1", "send Mail3(Clone) ClickGetBtn", "wait 0.1");
        Assert.Null(GameObject.Find("Mail3(Clone)"));

        Fresh.Run("load Play", "wait 1");
        Assert.Equal("Max", Price());
        ParentComponent parent = GameObject.Find("Play").GetComponent<ParentComponent>();
        Assert.Equal(50, parent._gameManager._diamond);
        parent._gameManager._coin = 10000;
        // 25 warrior upgrades open the range again, so the price returns to 15 and one roll lands
        // on artifact 1 or 2 (50 − 15 = 35).
        for (int i = 0; i < 25; i++)
            Fresh.Run("send WarriorLevel ClickUpgrade");
        Assert.Equal("15", Price());
        Fresh.Run("tap ArtifactBuyBtn");
        artifacts = Artifacts();
        Assert.Equal(35, parent._gameManager._diamond);
        Assert.Equal(1, artifacts[1]._curLevel + artifacts[2]._curLevel);
    }

    [Fact]
    public void EveryArtifactMaxedAtLevel75ReachesItsTargetAndShowsMax()
    {
        // 200 rolls × 15 = 3000 diamonds, so the balance ends at exactly 0, and the 2,000,000
        // coins pay for the 75 warrior upgrades.
        ParentComponent parent = Play(3000, 2000000);
        for (int i = 0; i < 75; i++)
            Fresh.Run("send WarriorLevel ClickUpgrade");
        for (int i = 0; i < 200; i++)
            Fresh.Run("tap ArtifactBuyBtn");

        GameManager gm = parent._gameManager;
        PlayerState player = parent._playerState;
        PlayerWpState[] wp = new PlayerWpState[4];
        for (int t = 0; t < 4; t++)
            wp[t] = parent._equips[t].GetComponent<PlayerWpState>();
        Assert.Equal("Max", Price());
        Assert.Throws<System.ArgumentException>(() => Fresh.Run("tap ArtifactBuyBtn"));
        Assert.Equal(0, gm._diamond);
        Assert.Equal(10, parent._generator._crazyModeRate);
        Assert.Equal(10, parent._generator._artifactBonus);
        Assert.Equal(new float[] { 0, 10, 0 }, wp[3]._artifactBonus);
        Assert.Equal(new float[] { 0, 100, 0 }, wp[0]._artifactBonus);
        Assert.Equal(new float[] { 0, 100, 100 }, wp[1]._artifactBonus);
        Assert.Equal(new float[] { 100, 100, 0 }, wp[2]._artifactBonus);
        Assert.True(wp[0]._artifact && wp[1]._artifact && wp[2]._artifact && !wp[3]._artifact);
        Assert.Equal(25f, player._crazyModeTime);
        Assert.Equal(100, player._crazyModeDmgRate);
        Assert.Equal(10, player._attackSpeedRate[1]);
        Assert.Equal(10, player._moveSpeedRate[1]);
        Assert.Equal(10, player._criticalRate[1]);
        Assert.Equal(10, player._doubleAttackRate);
        Assert.Equal(60, player._lightningRate);
        Assert.Equal(100, gm._getCoinRate[1]);
        Assert.Equal(10, gm._makeFastRateArt[0]);
        Assert.Equal(10f, gm._artifactSpeed);
        Assert.Equal(84f, gm._anvilSkillTime, 3);
        Assert.Equal(10, parent._equipStar._bonusStar[1]);
    }

    [Fact]
    public void ArtifactLevelsAreSavedLoadedAndInTheCloudDictionary()
    {
        // 45 diamonds pay for exactly three rolls of 15.
        Play(45, 0);
        Fresh.Run("tap ArtifactBuyBtn", "tap ArtifactBuyBtn", "tap ArtifactBuyBtn");
        int[] levels = System.Array.ConvertAll(Artifacts(), a => a._curLevel);
        // The panel hidden and shown again adds no second handler.
        GameObject panel = GameObject.Find("ArtifactManager");
        panel.SetActive(false);
        panel.SetActive(true);
        Fresh.Run("send RenreViaManager StorageSave", "wait 1");
        // The cloud file keeps one JSON string per user id, and the artifact levels sit inside it
        // as string values keyed by save name plus save number.
        string json = JsonNode.Parse(File.ReadAllText(Application.persistentDataPath + "/PlayNANOO.json"))["storage"][Social.localUser.id].GetValue<string>();

        Fresh.Run("load Play", "wait 1");
        Assert.Equal(levels, System.Array.ConvertAll(Artifacts(), a => a._curLevel));
        ParentComponent parent = GameObject.Find("Play").GetComponent<ParentComponent>();
        Assert.Equal(1f, parent._generator._artifactBonus);
        Assert.Equal(1, parent._playerState._doubleAttackRate);
        Assert.Equal(51, parent._playerState._lightningRate);
        foreach (Artifact_03 a in Artifacts())
            Assert.Equal(a._curLevel > 0, json.Contains("\"" + a._saveName + a._saveNum + "\":\"" + a._curLevel + "\""));
    }

    [Fact]
    public void WarriorLevelSpendsRisingCoinsRaisesHpAndIsSaved()
    {
        ParentComponent parent = Play(0, 300);
        double hp = parent._playerState._hp;
        // Only two of the three sends succeed, since 300 − 90 = 210 coins pay for the first two
        // upgrades. The third finds too few coins and shows GoblineCautionText0 instead.
        Fresh.Run("send WarriorLevel ClickUpgrade", "send WarriorLevel ClickUpgrade", "send WarriorLevel ClickUpgrade");

        WarriorUpgrade_Level level = GameObject.Find("WarriorLevel").GetComponent<WarriorUpgrade_Level>();
        Assert.Equal(2, level._curLevel);
        Assert.Equal(90, parent._gameManager._coin);
        Assert.Equal(hp + 2 * level._hpUp, parent._playerState._hp);
        Assert.NotNull(GameObject.Find("GoblineCautionText0"));

        Fresh.Run("load Play", "wait 1");
        parent = GameObject.Find("Play").GetComponent<ParentComponent>();
        Assert.Equal(2, GameObject.Find("WarriorLevel").GetComponent<WarriorUpgrade_Level>()._curLevel);
        // The hp gain is checked again after a reload, so it must be rebuilt from the saved level.
        Assert.Equal(hp + 2 * level._hpUp, parent._playerState._hp);
    }
}
