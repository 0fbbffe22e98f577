/*
 * Tests of making, merging, pockets, star drops, book rewards and the tutorial for tab 0's sword
 * pieces, each starting from a fresh scene. Gm and Sword look their objects up on every use, so
 * they stay valid across the reloads some tests do. Pieces lists the active children of tab 0's
 * folder that carry MouseEventEquip, in child order. Piece and DragOnto pick from that list by
 * name, and DragOnto turns the last match's position into a drag command. StartWithTwo gives each
 * test the same opening field of two Sword1 pieces.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ForgeTests
{
    static GameManager Gm => GameObject.Find("GameManager").GetComponent<GameManager>();
    static EquipWeapon Sword => GameObject.Find("Sword").GetComponent<EquipWeapon>();

    static List<MouseEventEquip> Pieces()
    {
        List<MouseEventEquip> pieces = new List<MouseEventEquip>();
        // Only active children count, so hidden or pooled pieces in the folder are left out.
        foreach (Transform tr in Gm._tapForder[0].transform)
            if (tr.gameObject.activeSelf && tr.GetComponent<MouseEventEquip>() != null)
                pieces.Add(tr.GetComponent<MouseEventEquip>());
        return pieces;
    }

    /// <summary>
    /// Returns the first active piece with that name, or null when there is none.
    /// </summary>
    static MouseEventEquip Piece(string name) => Pieces().Find(p => p.name == name);

    /// <summary>
    /// Drags the first active piece of that name onto the last one.
    /// </summary>
    static void DragOnto(string name)
    {
        Vector3 to = Pieces().FindLast(p => p.name == name).transform.position;
        // Invariant culture keeps the decimal point a dot, so the host can parse the coordinates
        // whatever the machine's locale; the two-second wait lets the merge finish.
        Fresh.Run("drag " + name + " " + to.x.ToString(CultureInfo.InvariantCulture) + " " + to.y.ToString(CultureInfo.InvariantCulture), "wait 2");
    }

    static void StartWithTwo(string scene = "Play")
    {
        Fresh.Start(scene);
        // The one-second waits let the scene start and the made piece land before the test acts.
        Fresh.Run("wait 1", "send GameManager ClickMakeBtn", "wait 1");
    }

    [Fact]
    public void MakeCountsAPieceCautionsWhenFullAndAutoMakes()
    {
        StartWithTwo();
        // The fresh field has two pieces, and the put counter shows 1 of them.
        Assert.Equal(2, Pieces().Count);
        Assert.Equal("1", Gm._curPutNumText[0].text);
        // Two quick taps make one piece and count one.
        Fresh.Run("send GameManager ClickMakeBtn", "send GameManager ClickMakeBtn", "wait 9");
        Assert.Equal(4, Pieces().Count);
        Assert.Equal(3, Gm._curPutNum[0]);
        Assert.True(Gm._autoMakeOnOff._remainTime > 5);
        // Setting the counter to the maximum makes the next make fail: no piece is added, and
        // caution 2 appears.
        Gm._curPutNum[0] = Gm._maxPutNum;
        Fresh.Run("send GameManager ClickMakeBtn", "wait 1");
        Assert.Equal(4, Pieces().Count);
        Assert.True(GameObject.Find("CautionText2") != null);
    }

    [Fact]
    public void MergeMakesTheNextTierAndANewBest()
    {
        StartWithTwo();
        DragOnto("Sword1");
        // The two Sword1 pieces are replaced by one Sword2, the counter drops to 0, and the new
        // best tier is saved, shown on the hero, recorded in the book and counted in the total
        // value.
        Assert.Equal(new[] { "Sword2" }, Pieces().ConvertAll(p => p.name));
        Assert.Equal(0, Gm._curPutNum[0]);
        Assert.Equal(2, ES2.Load<int>("Save.txt?tag=MMTLv0"));
        Assert.Equal("Sword2", GameObject.Find("Hero0Sword").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, GameObject.Find("StageManager").GetComponent<StageManager>()._mapLevel);
        Assert.Equal(1, GameObject.Find("Book0").GetComponent<WeaponBook>()._rewardState[1]);
        Assert.Equal(2, Sword.GetComponent<PlayerWpState>()._totalValue);
    }

    [Fact]
    public void MaxTierPiecesDoNotMerge()
    {
        StartWithTwo();
        foreach (MouseEventEquip p in Pieces())
            p._tearLevel = Sword._maxTearLevel;
        DragOnto("Sword1");
        Assert.Equal(2, Pieces().Count);
    }

    [Fact]
    public void PocketsTakePiecesAndSwitch()
    {
        StartWithTwo();
        MouseEventEquip first = Pieces()[0];
        // The drop point is a pocket-1 spot in this layout; the piece joins pocket 1 and moves to
        // its _movePos.
        Fresh.Run("drag Sword1 -0.8 -7.5");
        Assert.Equal(1, first._pocketNum);
        Assert.Equal(first._movePos, (Vector2)first.transform.position);
        // Switching to pocket 1 brings that pocket's piece back to its field position and moves
        // the other piece to its own _movePos.
        Fresh.Run("send GameManager ClickPocketBtn 1");
        Assert.Equal(first._oriPos, (Vector2)first.transform.position);
        Assert.Equal(Pieces()[1]._movePos, (Vector2)Pieces()[1].transform.position);
    }

    [Fact]
    public void AFullPocketCautionsAndSendsThePieceBack()
    {
        StartWithTwo();
        // The 31 extra pieces make 33 in all; pieces 1 to 32 then fill pocket 1, and GetRange
        // needs at least 33 pieces to exist.
        for (int i = 0; i < 31; i++)
            Gm.GetItem(0);
        Fresh.Run("wait 1");
        foreach (MouseEventEquip p in Pieces().GetRange(1, 32))
            p._pocketNum = 1;
        // An equal piece at the drop spot does not merge with the piece sent back.
        Pieces()[1].transform.position = new Vector3(-0.8f, -6f, 0f);
        Fresh.Run("drag Sword1 -0.8 -7.5");
        // The refused drop keeps all 33 pieces, leaves the dragged one in pocket 0 at its field
        // spot and shows caution 5.
        Assert.Equal(33, Pieces().Count);
        Assert.Equal(0, Pieces()[0]._pocketNum);
        Assert.Equal(Pieces()[0]._oriPos, (Vector2)Pieces()[0].transform.position);
        Assert.True(GameObject.Find("CautionText5") != null);
    }

    [Fact]
    public void AutoCombinePairsAcrossPockets()
    {
        StartWithTwo();
        Fresh.Run("drag Sword1 -0.8 -7.5", "wait 15");
        MouseEventEquip merged = Piece("Sword2");
        // The merge made from partners in both pockets lands in pocket 0 at its field position.
        Assert.Equal(0, merged._pocketNum);
        Assert.Equal(merged._oriPos, (Vector2)merged.transform.position);
        // Pieces already together merge at once; the pass still merges every pair once.
        for (int i = 0; i < 3; i++)
            Gm.GetItem(0);
        Fresh.Run("wait 1");
        // Every Sword1 is placed on the merged piece's spot before the auto combine runs.
        foreach (MouseEventEquip s in Pieces().FindAll(s => s.name == "Sword1"))
            s.transform.position = merged.transform.position;
        Fresh.Run("send GameManager AutoCombineButton 0", "wait 1");
        Assert.Null(Piece("Sword1"));
    }

    [Fact]
    public void GrabbingThePartnerStopsTheAutoCombine()
    {
        Fresh.Start("Play");
        // Making a piece while pocket 1 is shown and then switching back leaves one Sword1 in each
        // pocket.
        Fresh.Run("wait 1", "send GameManager ClickPocketBtn 1", "send GameManager ClickMakeBtn", "wait 1", "send GameManager ClickPocketBtn 0", "wait 1");
        // Dragging one partner away right after auto combine starts keeps both Sword1 pieces.
        Fresh.Run("send GameManager AutoCombineButton 0", "drag Sword1 1.5 -4", "wait 2");
        Assert.Equal(2, Pieces().FindAll(p => p.name == "Sword1").Count);
    }

    [Fact]
    public void StarsDropFromMergesAndTheSkillAndRollATier()
    {
        StartWithTwo();
        Sword._combineStarRate = 1000;
        DragOnto("Sword1");
        Fresh.Run("tap AnvilSkillBtn", "wait 1");
        // One star comes from the merge at the raised rate, and one comes from the anvil skill.
        Assert.Equal(2, Pieces().FindAll(p => p.name == "Star").Count);
        // The best tier bounds what a star roll can give, so the rolled piece must be between 1
        // and 10.
        Sword._maxMakeTearLevel = 10;
        DragOnto("Star");
        Assert.InRange(Pieces()[1]._tearLevel, 1, 10);
        Assert.Equal(1, Gm._curPutNum[0]);
    }

    [Fact]
    public void StarBonusRollGivesOneTierMore()
    {
        StartWithTwo();
        SkillOnOff anvil = GameObject.Find("AnvilSkill").GetComponent<SkillOnOff>();
        Fresh.Run("tap AnvilSkillBtn");
        // While the skill is cooling down, a second tap is refused with ArgumentException; zeroing
        // _remainTime makes it usable again.
        Assert.Throws<System.ArgumentException>(() => Fresh.Run("tap AnvilSkillBtn"));
        anvil._remainTime = 0f;
        Fresh.Run("wait 1", "tap AnvilSkillBtn", "wait 1");
        EquipStar star = GameObject.Find("EquipStar").GetComponent<EquipStar>();
        Sword._maxMakeTearLevel = 7;
        for (int i = 0; i < 6; i++)
            star._starTable[i]["Rank6"] = 0;
        star._bonusStar[0] = 200;
        DragOnto("Star");
        Assert.Equal("Sword2", Pieces()[2].name);
    }

    [Fact]
    public void BookRewardGivesDiamondsShowsSlotAndIsSaved()
    {
        StartWithTwo();
        DragOnto("Sword1");
        // The reward must still be waiting after a pause and reload, which shows it is saved.
        Fresh.Run("pause", "load Play", "wait 1");
        WeaponBook book = GameObject.Find("Book0").GetComponent<WeaponBook>();
        Assert.True(book._reward[1].activeSelf);
        Fresh.Run("tap BookReward0_2", "tap BookSlot0_2");
        // A claimed reward can't be tapped again, and BookSlot0_4 is not tappable with tier 4
        // never reached.
        Assert.Throws<System.ArgumentException>(() => Fresh.Run("tap BookReward0_2"));
        Assert.Throws<System.ArgumentException>(() => Fresh.Run("tap BookSlot0_4"));
        // Claiming the tier-2 reward gives 10 diamonds from a start of zero.
        Assert.Equal(10, Gm._diamond);
        Assert.False(book._reward[1].activeSelf);
        Assert.Equal("Sword 2", GameObject.Find("BookName").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TutorialEndsOnTheFirstTierTwo()
    {
        StartWithTwo("Tutorial");
        DragOnto("Sword1");
        Fresh.Run("wait 5");
        // The first tier-2 merge in the tutorial moves to the Play scene, saves the checked
        // progress value and carries the merged piece over.
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        Assert.Equal(3, ES2.Load<int>("Save.txt?tag=ScPro"));
        Assert.Equal(new[] { "Sword2" }, Pieces().ConvertAll(p => p.name));
    }
}
