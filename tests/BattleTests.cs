/*
 * Tests that drive the Play scene through Fresh's script commands (send, tap, wait) and then read
 * the game objects' fields to check fighting, coins, the boss timer, chapters, the dungeon, skills
 * and saving. Start loads a fresh scene, and Find caches the ParentComponent and its generator in
 * fields that every test reads. Find has to run again after any "load Play", because the cached
 * objects belong to the scene that was replaced. Sword, Until, Monster and Caution are shared
 * steps that keep each test's timing and lookups short.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    private ParentComponent _p;
    private Generator _gen;

    private void Start()
    {
        Fresh.Start("Play");
        Find();
    }

    private void Find()
    {
        // GameObject.Find returns only active objects, so this needs the Play root to be active in
        // the loaded scene.
        _p = GameObject.Find("Play").GetComponent<ParentComponent>();
        _gen = _p._generator;
    }

    /// <summary>
    /// Makes and merges two swords: a tier-2 piece counts, raised by an artifact-like bonus.
    /// </summary>
    private void Sword(float bonus)
    {
        // The bonus is written before the make-and-merge so the merge's value update includes it;
        // changing it afterwards needs an explicit TotalValue call, as the boss test does.
        _gen._playerWpState[0]._artifactBonus[0] = bonus;
        Fresh.Run("send GameManager ClickMakeBtn", "wait 1", "send GameManager ClickMakeBtn", "wait 1", "send GameManager AutoCombineButton 0", "wait 1");
    }

    private void Until(Func<bool> done)
    {
        // Polls at most 3000 times of 0.05 s, about 150 s of game time, and returns quietly if the
        // condition never holds, so the next assertion reports the failure.
        for (int i = 0; i < 3000 && !done(); i++)
            Fresh.Run("wait 0.05");
    }

    private MonsterDamage Monster()
    {
        // The first child of the spawn point is taken as the current monster; with no child this
        // returns null, and callers that dereference it then fail.
        return _gen._genPoint.childCount > 0 ? _gen._genPoint.GetChild(0).GetComponent<MonsterDamage>() : null;
    }

    private bool Caution(int num)
    {
        return _p._popUpManager._cautionText[num].activeInHierarchy;
    }

    [Fact]
    public void WarriorAndPetKillMonstersForCoinsWhileTheBackgroundStopsAndGoes()
    {
        Start();
        BackgroundMove background = GameObject.Find("Background").GetComponent<BackgroundMove>();
        Fresh.Run("wait 0.5");
        // The background scrolls at first and has stopped two seconds later, once the fight has
        // begun.
        Assert.True(background._moveSpeed > 0);
        Fresh.Run("wait 2");
        Assert.Equal(0f, background._moveSpeed);
        // No tier-2 piece yet: only the tier-1 pet hits, 1 a blow, a blow each 0.2 s.
        Assert.InRange(Monster()._curHp, 280, 299);
        double hp = Monster()._curHp;
        Fresh.Run("wait 1");
        // At 1 damage per blow and one blow each 0.2 s, one second takes 5 hp.
        Assert.Equal(hp - 5, Monster()._curHp);

        Sword(10000);
        Assert.Equal(202, _gen._playerWpState[0]._totalValue);
        Fresh.Run("wait 10");
        int kills = _gen._curMonKillCount;
        Assert.InRange(kills, 3, 9);
        // Each kill pays 30 coins, so 4 kills must give 120.
        Assert.Equal(30 * kills, _p._gameManager._coin);
        // The stage text may already show the next slot if the following monster has spawned, so
        // either number is accepted.
        Assert.Contains(_p._stageManager._stageText.text, new[] { "1-" + kills, "1-" + (kills + 1) });
    }

    [Fact]
    public void BossAtSlotTenGoesBackWhenTheTimerEndsAndAdvancesTheStageWhenKilled()
    {
        Start();
        Sword(10000);
        // With the strong sword the kills reach slot ten, where the boss timer appears.
        Until(() => _gen._bossTimer.gameObject.activeSelf);
        Assert.Equal("1-10", _p._stageManager._stageText.text);
        Assert.True(Caution(3));
        Assert.True(Monster().CompareTag("Boss"));

        _gen._playerWpState[0]._artifactBonus[0] = 0;
        // TotalValue is called so the zero bonus takes effect at once, leaving the warriors too
        // weak to kill the boss before its timer runs out.
        _gen._playerWpState[0].TotalValue();
        Until(() => !_gen._bossTimer.gameObject.activeSelf);
        Assert.True(Caution(4));
        // A boss timeout resets the kill count and sends the stage back to slot 1 once the caution
        // has faded.
        Assert.Equal(0, _gen._curMonKillCount);
        Fresh.Run("wait 2");
        Assert.False(Caution(4));
        Assert.Equal("1-1", _p._stageManager._stageText.text);

        _gen._playerWpState[0]._artifactBonus[0] = 10000;
        _gen._playerWpState[0].TotalValue();
        Until(() => _gen._curStage == 2);
        // Index 0 is chapter 1, whose best stage is now 2.
        Assert.Equal(2, _gen._chapterMaxStage[0]);
        Assert.Equal(0, _gen._curMonKillCount);
        Assert.True(_p._stageManager._background[0].activeSelf);
        Fresh.Run("wait 2");
        Assert.Equal("2-1", _p._stageManager._stageText.text);
    }

    [Fact]
    public void OpenChapterIsChosenLockedOneWarnsDungeonRunsAndProgressIsSaved()
    {
        Start();
        Fresh.Run("wait 2", "tap Btn12");
        // Chapter 2 is still locked here, so its button shows caution 0 and leaves the chapter at
        // 1.
        Assert.True(Caution(0));
        Assert.Equal(1, _gen._curChapter);
        // A chapter not yet cleared starts at its stage 1.
        Fresh.Run("tap Btn11", "tap Btn9", "wait 2");
        Assert.Equal(300, Monster()._maxHp);

        // Five calls to CheckMapLevel are what this test needs before the chapter-2 button is
        // accepted on the next tap.
        for (int i = 0; i < 5; i++)
            _p._stageManager.CheckMapLevel();
        Fresh.Run("tap Btn12", "tap Btn9", "wait 2");
        Assert.Equal(2, _gen._curChapter);
        Assert.StartsWith("Monster2_", Monster().name);
        Assert.True(_p._stageManager._background[1].activeSelf);
        Assert.False(_p._stageManager._background[0].activeSelf);

        // The host's tap throws ArgumentException for a button it can't reach; Btn16 becomes
        // reachable only after Btn10 opens the dungeon panel.
        Assert.Throws<ArgumentException>(() => Fresh.Run("tap Btn16"));
        Fresh.Run("tap Btn10", "tap Btn16", "wait 2");
        Assert.True(_gen._special);
        Assert.False(_p._stageManager._dungenPannel.activeSelf);
        Fresh.Run("tap Btn10", "tap Btn17", "wait 2");
        Assert.False(_gen._special);

        // After the reload Find must run again, because the old references point at the replaced
        // scene.
        Fresh.Run("pause", "load Play", "wait 2");
        Find();
        Assert.Equal(2, _gen._curChapter);
        Assert.Equal(2, _p._stageManager._chapNum);
        Assert.StartsWith("Monster2_", Monster().name);
    }

    [Fact]
    public void SkillsStartTheirCooldownsCrazyModeDoublesDamageAnvilLetsAutoMergesDropStars()
    {
        Start();
        PlayerState player = _p._playerState;
        // Crit and double-attack rates are zeroed so each Attack deals a fixed amount.
        player._criticalRate = new int[2];
        player._doubleAttackRate = 0;
        Sword(0);
        Fresh.Run("tap CrazySkillBtn");
        Assert.Equal("00:45", GameObject.Find("CrazySkillTime").GetComponent<Text>().text);
        // A huge hp keeps the monster alive, so the loss measures exactly one hit.
        Monster()._curHp = 1e9;
        player.Attack();
        // Sword(0) leaves a tier-2 total of 2, and crazy mode doubles it: 2 × 2 = 4.
        Assert.Equal(1e9 - 4, Monster()._curHp);
        // Sixteen seconds later crazy mode is over, and one hit costs exactly the total value.
        Fresh.Run("wait 16");
        Monster()._curHp = 1e9;
        player.Attack();
        Assert.Equal(1e9 - _gen._playerWpState[0]._totalValue, Monster()._curHp);

        EquipWeapon sword = _p._equips[0];
        // A high star rate makes the following merges drop stars.
        sword._combineStarRate = 1000;
        Sword(0);
        Assert.Equal(0, Stars());
        // The skill itself drops one star; its auto merges drop more.
        Fresh.Run("tap AnvilSkillBtn", "wait 1");
        Assert.Equal("00:59", GameObject.Find("AnvilSkillTime").GetComponent<Text>().text);
        Assert.Equal(1, Stars());
        Sword(0);
        Assert.True(Stars() > 1);
    }

    private int Stars()
    {
        int stars = 0;
        // Counts the direct children named Star in tab 0's field folder.
        foreach (Transform piece in _p._gameManager._tapForder[0].transform)
        {
            if (piece.name == "Star")
                stars++;
        }
        return stars;
    }
}
