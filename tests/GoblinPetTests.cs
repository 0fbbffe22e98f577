/*
 * Tests of goblin-shop bags and of pet pieces, each run on a fresh Play scene. Root is looked up
 * on every use, so it stays valid after a reload. Children collects the components of a parent's
 * direct children only. Bags adds up MouseEventGobline children across all of the game manager's
 * tab folders, so it counts bags in every tab at once. The pet tests use tab 3 and read the Pet
 * objects under PetFolder.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GoblinPetTests
{
    private static ParentComponent Root
    {
        get { return GameObject.Find("Play").GetComponent<ParentComponent>(); }
    }

    private static void OpenShop()
    {
        Fresh.Start("Play");
        // The one-second wait lets the scene start before the shop pop-up opens.
        Fresh.Run("wait 1", "send PopUpManager GoblineShopPopUp");
    }

    private static List<T> Children<T>(Transform parent) where T : Component
    {
        List<T> found = new List<T>();
        foreach (Transform child in parent)
            if (child.GetComponent<T>() != null)
                found.Add(child.GetComponent<T>());
        return found;
    }

    private static int Bags()
    {
        int count = 0;
        foreach (GameObject tap in Root._gameManager._tapForder)
            count += Children<MouseEventGobline>(tap.transform).Count;
        return count;
    }

    [Fact]
    public void TappedBagBecomesPieceOfItsTierAndOpensBook()
    {
        OpenShop();
        Fresh.Run("send GoblineShop0 GetShopItem 0");
        // One purchase places three bags, counted across the tab folders.
        Assert.Equal(3, Bags());
        Fresh.Run("drag GoblineBag 0 0", "wait 2");

        // A tier-10 bag opens into Sword10 and removes only that bag.
        Assert.NotNull(GameObject.Find("Sword10"));
        Assert.Equal(2, Bags());
        Assert.Equal(10, Root._equips[0]._maxMakeTearLevel);
        // Opening the bag raises the best tier to 10 and marks book rewards 1 to 9 as reached;
        // reward 10 is still 0.
        for (int i = 1; i < 10; i++)
            Assert.Equal(1, Root._weaponBook[0]._rewardState[i]);
        Assert.Equal(0, Root._weaponBook[0]._rewardState[10]);
    }

    [Fact]
    public void BagBelowDefaultTierGivesDefaultTier()
    {
        OpenShop();
        // A default tier above the bag's tier wins, so the bag gives Sword12.
        Root._equips[0]._defaultTearLevel = 12;
        Fresh.Run("send GoblineShop0 GetShopItem 0", "drag GoblineBag 0 0", "wait 2");
        Assert.NotNull(GameObject.Find("Sword12"));
    }

    [Fact]
    public void FullFieldShowsCaution2AndKeepsBag()
    {
        OpenShop();
        Fresh.Run("send GoblineShop0 GetShopItem 0");
        // With the counter at the maximum the bag can't open: caution 2 appears and all three bags
        // stay.
        Root._gameManager._curPutNum[0] = Root._gameManager._maxPutNum;
        Fresh.Run("drag GoblineBag 0 0");
        Assert.NotNull(GameObject.Find("CautionText2"));
        Assert.Equal(3, Bags());
    }

    [Fact]
    public void BagsAreSavedAndLoadedWithTheField()
    {
        OpenShop();
        // Bags bought before the pause and reload come back; switching to tab 1 makes that tab's
        // bag the one GameObject.Find returns.
        Fresh.Run("send GoblineShop0 GetShopItem 2", "pause", "load Play", "wait 1", "send GameManager ClickMainBtn 1");
        Assert.Equal(3, Bags());
        Assert.Equal(17, GameObject.Find("GoblineBag").GetComponent<MouseEventGobline>()._tearLevel);
    }

    [Fact]
    public void OffersAreBoughtOnceForDiamondsOrCoins()
    {
        OpenShop();
        GameManager gm = Root._gameManager;
        Assert.Equal("10", GameObject.Find("GoblinePriceText0").GetComponent<Text>().text);
        // The coin price is read from its label, so the assertion follows whatever price the shop
        // shows.
        double price = double.Parse(GameObject.Find("GoblinePriceText1").GetComponent<Text>().text);
        gm._diamond = 25;
        gm._coin = 1000;

        Fresh.Run("tap GoblinePrice0_0", "tap GoblinePrice1_0");
        // An offer already bought can't be tapped again.
        Assert.Throws<System.ArgumentException>(() => Fresh.Run("tap GoblinePrice0_0"));
        // The diamond offer costs 10, so 25 diamonds leave 15, and the label shows the same.
        Assert.Equal(15, gm._diamond);
        Assert.Equal("15", gm._diamondText.text);
        Assert.Equal(1000 - price, gm._coin);
        // A bought offer shows its bought marker in place of its price button.
        Assert.NotNull(GameObject.Find("GoblineBought1_0"));
        Assert.Null(GameObject.Find("GoblinePrice1_0"));
        Assert.Equal(2, Bags());
    }

    [Fact]
    public void NotEnoughDiamondsOrCoinsShowsGoblinCaution()
    {
        OpenShop();
        Root._gameManager._coin = 0;
        // With no diamonds the diamond offer shows goblin caution 1; with coins zeroed the coin
        // offer then shows caution 0, and no bag is added.
        Fresh.Run("tap GoblinePrice0_0");
        Assert.NotNull(GameObject.Find("GoblineCautionText1"));
        Fresh.Run("tap GoblinePrice1_0");
        Assert.NotNull(GameObject.Find("GoblineCautionText0"));
        Assert.Equal(0, Bags());
    }

    [Fact]
    public void SpecialItemBagsGiveTopTierPieces()
    {
        Fresh.Start("Play");
        // Writes a mailbox with one special box into the data folder before the mail button is
        // tapped.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayNANOO.json"), "{\"postbox\":[{\"uid\":\"1\",\"item_code\":\"specialBox\",\"item_count\":1,\"expire_sec\":3600}]}");
        Fresh.Run("wait 1", "tap Btn4", "wait 0.1", "send Mail4(Clone) ClickGetBtn", "wait 0.1");
        for (int t = 0; t < 3; t++)
            Assert.Equal(40, Children<MouseEventGobline>(Root._gameManager._tapForder[t].transform)[0]._tearLevel);
        Fresh.Run("drag GoblineBag 0 0", "wait 2");
        Assert.NotNull(GameObject.Find("Sword40"));
    }

    [Fact]
    public void PetPiecesMergeAndNewBestPetIsRevealed()
    {
        Fresh.Start("Play");
        Fresh.Run("wait 1", "send GameManager ClickMainBtn 3", "send GameManager ClickMakeBtn", "wait 1");
        Vector3 to = Children<MouseEventEquip>(GameObject.Find("Tap3").transform)[1].transform.position;
        // Invariant formatting keeps decimal points in the drag coordinates.
        Fresh.Run(string.Format(CultureInfo.InvariantCulture, "drag Pet1 {0} {1}", to.x, to.y), "wait 0.3");

        Assert.NotNull(GameObject.Find("Pet2"));
        Assert.Equal("Pet 2", GameObject.Find("EquipName").GetComponent<Text>().text);
        Pet pet = Children<Pet>(GameObject.Find("PetFolder").transform)[0];
        Assert.Equal(2, pet._tearLevel);
        // The new best pet is hidden at first and appears two seconds later at PetSky0.
        Assert.False(pet.gameObject.activeSelf);
        Fresh.Run("wait 2");
        Assert.True(pet.gameObject.activeSelf);
        Assert.Equal(GameObject.Find("PetSky0").transform.position, pet.transform.position);
        // Shown during the fight, the pet joins it.
        MonsterDamage monster = Root._generator._genPoint.GetChild(0).GetComponent<MonsterDamage>();
        double hp = monster._curHp;
        Fresh.Run("wait 1");
        Assert.True(monster._curHp < hp);
    }

    [Fact]
    public void PetsFollowBestFourPiecesOnGroundAndSky()
    {
        Fresh.Start("Play");
        Fresh.Run("wait 1", "send GameManager ClickMainBtn 3");
        EquipWeapon equip = Root._equips[3];
        // Places tab-3 pieces of tiers 2 to 6 directly, using the prefab at index t − 1 for tier
        // t.
        for (int t = 2; t <= 6; t++)
            equip.StartWaitCheckCoroutine(3, equip._objects[t - 1], new Vector2(0f, -3f), 0);
        Fresh.Run("wait 2");

        List<Pet> pets = Children<Pet>(GameObject.Find("PetFolder").transform);
        Assert.Equal(4, pets.Count);
        string[] spots = { "PetSky0", "PetGround0", "PetSky1", "PetGround1" };
        for (int i = 0; i < 4; i++)
        {
            // Pets follow the four best pieces, best first, alternating sky and ground spots: i =
            // 0 gives tier 6 at PetSky0, i = 3 gives tier 3 at PetGround1.
            Assert.Equal(6 - i, pets[i]._tearLevel);
            Assert.True(pets[i].gameObject.activeSelf);
            Assert.Equal(GameObject.Find(spots[i]).transform.position, pets[i].transform.position);
        }
    }

    [Fact]
    public void APieceMadeDuringAMergeLeavesNoSparePet()
    {
        Fresh.Start("Play");
        Fresh.Run("wait 1", "send GameManager ClickMainBtn 3", "send GameManager ClickMakeBtn", "wait 1");
        Vector3 to = Children<MouseEventEquip>(GameObject.Find("Tap3").transform)[1].transform.position;
        // A second make is started 0.3 s before the merge drag, so the made piece arrives during
        // the merge.
        Fresh.Run("send GameManager ClickMakeBtn", "wait 0.3", string.Format(CultureInfo.InvariantCulture, "drag Pet1 {0} {1}", to.x, to.y), "wait 0.05");
        // Afterwards only one piece is left in Tap3, and it has one pet.
        Assert.Single(Children<MouseEventEquip>(GameObject.Find("Tap3").transform));
        Assert.Single(Children<Pet>(GameObject.Find("PetFolder").transform));
    }
}
