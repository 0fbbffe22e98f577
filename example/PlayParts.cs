/*
 * Builds the Play scene's battle, panels, shop, artifacts and numbered buttons by creating objects
 * under _root and filling each component's fields with the objects and managers made for it.
 * BuildBattle and BuildPanels take the ParentComponent that BuildPlay filled, and BuildPanels ends
 * by calling BuildShop. The static manager fields are set while the panels and shop are built and
 * are read in BuildButtons, so BuildButtons has to run after them. Buttons records objects into
 * _buttons by number. A few are read back at once as a component's buy button, and BuildButtons
 * later gives every recorded one, and each number it makes itself, a BtnAni.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Play scene's battle, panels, shop, save and cloud objects, and its buttons (BtnAni by number).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// One component type per artifact index, twenty in all, which sets the length of
    /// ArtifactManager._artifacts. Indices 7 and 8 repeat Artifact_04, so indices 4, 7 and 8 share
    /// that type and Artifact tells them apart by index. Artifact casts each added component to
    /// Artifact_03, so every type listed has to be one.
    /// </summary>
    private static readonly Type[] _artifactTypes = { typeof(Artifact_00), typeof(Artifact_01), typeof(Artifact_02), typeof(Artifact_03),
        typeof(Artifact_04), typeof(Artifact_05), typeof(Artifact_06), typeof(Artifact_04), typeof(Artifact_04), typeof(Artifact_09),
        typeof(Artifact_10), typeof(Artifact_11), typeof(Artifact_12), typeof(Artifact_13), typeof(Artifact_14), typeof(Artifact_15),
        typeof(Artifact_16), typeof(Artifact_17), typeof(Artifact_18), typeof(Artifact_19) };

    /// <summary>
    /// Managers made in BuildPanels and BuildShop are kept here so that BuildButtons can give each
    /// button a reference to them.
    /// </summary>
    private static Story _story;
    private static RenreViaManager _renreVia;
    private static ClickPannel _clickPannel;
    private static ShopManager _shopManager;
    private static TapjoyManager _tapjoy;
    private static ShopBuff _shopBuff;
    private static StorkMove _stork;
    private static AdManager _adManager;

    /// <summary>
    /// Sets the player's combat numbers and builds the two heroes, the lightning, the skills, the
    /// background, the monster generator and the stage manager. It reads parent._equips and
    /// _gameManager, so BuildPlay has to make both before calling it.
    /// </summary>
    private static void BuildBattle(ParentComponent parent)
    {
        PlayerState player = parent._playerState;
        player._hp = 1000;
        player._criticalRate = new int[] { 10, 0 };
        player._doubleAttackRate = 10;
        player._lightningRate = 50;
        player._crazyModeDmgRate = 100;
        player._crazyModeTime = 15f;
        player._attackSpeedRate = new int[2];
        player._moveSpeedRate = new int[2];
        player._warriorImage = Add<Image>("WarriorImage", _root);
        player._warriorSprites = Sprites("Warrior", 2);
        player._warriorAni = new Animator[2];
        for (int w = 0; w < 2; w++)
        {
            // Only Hero0 is passed true as Add's third argument. Each hero's Attack clip fires
            // Attack at 0.2, AttackEffect at 0.25 and AttackEndEvent at 0.5, in that order, and
            // the AniEvent on the hero holds the player state those events use.
            player._warriorAni[w] = Add<Animator>("Hero" + w, _root, w == 0);
            player._warriorAni[w].AddEvent("Attack", 0.2f, "Attack");
            player._warriorAni[w].AddEvent("Attack", 0.25f, "AttackEffect");
            player._warriorAni[w].AddEvent("Attack", 0.5f, "AttackEndEvent");
            player._warriorAni[w].gameObject.AddComponent<AniEvent>()._playerState = player;
        }
        // Only types 0 to 2 get renderers on the heroes; the pet does not. The names join hero and
        // type, e.g. Hero1Shield.
        for (int t = 0; t < 3; t++)
        {
            parent._equips[t]._objectSprite = new SpriteRenderer[2];
            for (int w = 0; w < 2; w++)
                parent._equips[t]._objectSprite[w] = Add<SpriteRenderer>("Hero" + w + _typeNames[t], player._warriorAni[w].gameObject);
        }
        player._lightningPrefab = Prefab("Lightning", "ObjPool");
        // The lightning prefab starts in its Lightning state and fires LightningAttackEvent at 0.1
        // and LightningBestAttackEnd at 0.3. Its AniEvent carries both the player state and the
        // game manager.
        Animator lightning = player._lightningPrefab.AddComponent<Animator>();
        lightning.entryState = "Lightning";
        lightning.AddEvent("Lightning", 0.1f, "LightningAttackEvent");
        lightning.AddEvent("Lightning", 0.3f, "LightningBestAttackEnd");
        AniEvent lightningEvent = player._lightningPrefab.AddComponent<AniEvent>();
        lightningEvent._playerState = player;
        lightningEvent._gameManager = _gameManager;
        // There are two skills. CrazySkill, with a 60 cooldown, calls CrazyAttackStart(false)
        // through a lambda. AnvilSkill, with 120, calls the game manager's AnvilSkillStart. Only
        // the second is given a _skillNum here.
        player._skillOnOff = new SkillOnOff[] { Skill("CrazySkill", 60f, player, () => player.CrazyAttackStart(false)),
            Skill("AnvilSkill", 120f, player, _gameManager.AnvilSkillStart) };
        player._skillOnOff[1]._skillNum = 1;

        BackgroundMove background = Add<BackgroundMove>("Background", _root);
        background._oriMoveSpeed = 2f;
        background._playerState = player;

        Generator gen = parent._generator;
        gen._bossTimer = Add<BossTimer>("BossTimer", _root, false);
        gen._bossTimer._bossHpBar = Add<Image>("BossHpBar", gen._bossTimer.gameObject);
        gen._bossTimer._warriorHpBar = Add<Image>("WarriorHpBar", gen._bossTimer.gameObject);
        gen._playerWpState = new PlayerWpState[4];
        // This relies on BuildPlay having added a PlayerWpState to each of the four equips;
        // without one, GetComponent gives null.
        for (int t = 0; t < 4; t++)
            gen._playerWpState[t] = parent._equips[t].GetComponent<PlayerWpState>();
        gen._genPoint = Make("GenPoint", _root).transform;
        gen._genPoint.position = new Vector3(2f, 3f, 0f);
        // Each chapter has two monsters and one boss. For example, chapter 3 gives Monster3_0,
        // Monster3_1 and Boss3_0, all pooled prefabs.
        gen._chap01Monster = Monsters(1, 2, false);
        gen._chap02Monster = Monsters(2, 2, false);
        gen._chap03Monster = Monsters(3, 2, false);
        gen._chap04Monster = Monsters(4, 2, false);
        gen._chap05Monster = Monsters(5, 2, false);
        gen._chap06Monster = Monsters(6, 2, false);
        gen._chap07Monster = Monsters(7, 2, false);
        gen._chap08Monster = Monsters(8, 2, false);
        gen._chap01Boss = Monsters(1, 1, true);
        gen._chap02Boss = Monsters(2, 1, true);
        gen._chap03Boss = Monsters(3, 1, true);
        gen._chap04Boss = Monsters(4, 1, true);
        gen._chap05Boss = Monsters(5, 1, true);
        gen._chap06Boss = Monsters(6, 1, true);
        gen._chap07Boss = Monsters(7, 1, true);
        gen._chap08Boss = Monsters(8, 1, true);
        // One more boss per chapter, MaxBoss1 to MaxBoss8, sized by Chapters like the other
        // per-chapter arrays.
        gen._maxBoss = new GameObject[Chapters];
        for (int c = 0; c < Chapters; c++)
            gen._maxBoss[c] = Monster("MaxBoss" + (c + 1), true);
        gen._regenDelayTime = 1f;
        gen._chapterMaxStage = new int[Chapters];
        gen._chapterMonCount = new int[Chapters];
        gen._curChapter = 1;
        gen._curStage = 1;
        // The ids run from ACHIEVEMENT_CHAPTER_1 to ACHIEVEMENT_CHAPTER_8, one-based to match the
        // chapter numbers.
        gen._achieveIds = new string[Chapters];
        for (int c = 0; c < Chapters; c++)
            gen._achieveIds[c] = "ACHIEVEMENT_CHAPTER_" + (c + 1);

        StageManager stage = parent._stageManager;
        stage._stageText = MakeText("StageText", _root);
        stage._stageAni = Add<Animator>("StageAni", _root);
        // Both stage clips call ChangeStageBackground at 0.3, passing 0 from Next and 1 from Back,
        // so the one handler can tell the direction.
        stage._stageAni.AddEvent("Next", 0.3f, "ChangeStageBackground", 0);
        stage._stageAni.AddEvent("Back", 0.3f, "ChangeStageBackground", 1);
        AniEvent stageEvent = stage._stageAni.gameObject.AddComponent<AniEvent>();
        stageEvent._generator = gen;
        stageEvent._stageManager = stage;
        stageEvent._popUpManager = _popUpManager;
        stage._background = Many("Background", Chapters, _root, false);
        stage._dungenPannel = PopUp("DungenPannel").gameObject;
        Buttons(stage._dungenPannel, 16, 17);
        // Eight open levels, one per chapter, rising by 5 from 0 for chapter 1 to 35 for chapter
        // 8.
        stage._chapterOpenLevel = new int[] { 0, 5, 10, 15, 20, 25, 30, 35 };
        stage._chapNum = 1;
    }

    /// <summary>
    /// A skill's timer; its button starts the skill and is disabled during the cooldown.
    /// </summary>
    private static SkillOnOff Skill(string name, float cooldown, PlayerState player, UnityAction start)
    {
        // Timer sets the remaining time to the full cooldown. Resetting it to 0 makes a skill
        // ready from the start, unlike the other timers.
        SkillOnOff skill = Timer<SkillOnOff>(name, cooldown);
        skill._remainTime = 0f;
        skill._playerState = player;
        skill._alram = Make(name + "Ready", skill.gameObject, false);
        skill._skillBtn = Add<Button>(name + "Btn", skill.gameObject);
        skill._skillBtn.onClick.AddListener(start);
        skill._aniBtn = Add<Button>(name + "AniBtn", skill.gameObject);
        skill._aniBtn.gameObject.AddComponent<Image>();
        return skill;
    }

    private static GameObject[] Monsters(int chapter, int count, bool boss)
    {
        GameObject[] monsters = new GameObject[count];
        for (int i = 0; i < count; i++)
            monsters[i] = Monster((boss ? "Boss" : "Monster") + chapter + "_" + i, boss);
        return monsters;
    }

    /// <summary>
    /// A monster: its HP, and the death clip that brings the next one.
    /// </summary>
    private static GameObject Monster(string name, bool boss)
    {
        GameObject monster = Prefab(name, boss ? "Boss" : "Monster");
        monster.AddComponent<MonsterDamage>();
        monster.AddComponent<Animator>().AddEvent("Die", 0.5f, "CheckGen");
        AniEvent death = monster.AddComponent<AniEvent>();
        // The generator is reached through the root above the game manager. GameManager must
        // already sit under the root that holds ParentComponent, and _generator must already be
        // set, as BuildPlay does before BuildBattle.
        death._generator = _gameManager.transform.root.GetComponent<ParentComponent>()._generator;
        death._gameManager = _gameManager;
        return monster;
    }

    /// <summary>
    /// Builds the ten main panels and what hangs on them: book and option pages, the story, the
    /// safe area, the save and server managers, and the mail, ranking and forum popups, then the
    /// shop. It reads gm._tapForder and the reward popup, so BuildForge and BuildPopUps must run
    /// first.
    /// </summary>
    private static void BuildPanels(ParentComponent parent)
    {
        GameManager gm = _gameManager;
        // The panel indices used below are 0 for main, 4 for the shop (in BuildShop), 5 for the
        // book, 6 for options and 9 for buttons 70 to 73; only panel 0 starts active.
        gm._mainPanel = Many("MainPanel", 10, _root, false);
        gm._mainPanel[0].SetActive(true);
        gm._moreMenu = Make("MoreMenu", _root, false);
        ClickPlayer clickPlayer = Add<ClickPlayer>("ClickPlayer", _root, false);
        gm._mainPanel[0].AddComponent<MoveMain>()._clickPlayer = clickPlayer;

        // Four book pages go under panel 5 and three option pages under panel 6, all inactive.
        ClickPannel pannel = _clickPannel = Add<ClickPannel>("ClickPannel", _root);
        pannel._bookPanel = Many("BookPage", 4, gm._mainPanel[5], false);
        pannel._optionPanel = Many("OptionPage", 3, gm._mainPanel[6], false);
        pannel._backBtn = Make("OptionBackBtn", gm._mainPanel[6], false);
        BookCurTap bookTap = gm._mainPanel[5].AddComponent<BookCurTap>();
        bookTap._gameManager = gm;
        bookTap._clickPannel = pannel;
        EnableMark petMark = gm._tapForder[3].AddComponent<EnableMark>();
        petMark._petMark = Make("PetMark", _root, false);

        OptionManager option = parent._optionManager;
        option._reviewPopUp = PopUp("ReviewPopUp");
        option._ratePopUp = PopUp("RatePopUp");
        Buttons(option._ratePopUp.gameObject, 22);
        option._visitMark = Many("VisitMark", 3, gm._mainPanel[6], true);
        // Buttons 38 to 40 and 49 to 51 sit in the options panel. Number 73 also serves as the
        // player's buy button and starts hidden.
        Buttons(gm._mainPanel[6], 38, 39, 40, 49, 50, 51);
        Buttons(gm._mainPanel[9], 70, 71, 72, 73);
        parent._playerState._buyBtn = _buttons[73];
        _buttons[73].SetActive(false);
        option._storeUrl = "market://details?id=GAME_PACKAGE";
        _story = Add<Story>("Story", _root);
        _story._storyPopUp = PopUp("StoryPopUp");
        Label(gm._mainPanel);
        Label(pannel._bookPanel);
        Label(pannel._optionPanel);
        Label(option._visitMark);
        // The reward popup comes from BuildPopUps, which has to run before this line.
        Label(gm._moreMenu, pannel._backBtn, clickPlayer.gameObject, petMark._petMark, option._ratePopUp.gameObject,
            _story._storyPopUp.gameObject, _popUpManager._rewardAlramPopUp.gameObject, parent._playerState._buyBtn);

        // The cast holds because BuildPlay adds index 3 as an EquipPet; its pet folder and sky
        // spots come from BuildForge.
        EquipPet pet = (EquipPet)parent._equips[3];
        SafeAreaController safe = SafeArea(_root);
        safe._gameManager = gm;
        safe._petPos = pet._petForder;
        safe._pet4Pos = pet._petSkyPos[3];
        safe._arrayPos = gm._mainPanel[0].transform;
        safe._bPos = new RectTransform[4];
        safe._bookPos = new RectTransform[4];
        // Four tap lists go under main panels 0 to 3, and four book lists under the matching book
        // pages, both indexed by type.
        for (int t = 0; t < 4; t++)
        {
            safe._bPos[t] = UI("TapList" + t, gm._mainPanel[t]);
            safe._bookPos[t] = UI("BookList" + t, pannel._bookPanel[t]);
        }

        SaveLoadData save = Add<SaveLoadData>("SaveLoadData", _root);
        NaNooManager nanoo = Add<NaNooManager>("NaNooManager", _root);
        save._naNooManager = nanoo;
        // The save data reaches the equip star here, and BuildPlay reads it back from there for
        // the tutorial after this method returns.
        parent._equipStar._saveLoadData = save;
        RenreViaManager renrevia = _renreVia = Add<RenreViaManager>("RenreViaManager", _root);
        renrevia._naNooManager = nanoo;
        renrevia._saveLoadData = save;
        renrevia._obraNix = Add<ObraNix.Plugin>("ObraNix", _root);
        renrevia._postboxPopUp = PopUp("PostboxPopUp");
        renrevia._mailContent = Make("MailContent", renrevia._postboxPopUp.gameObject).transform;
        nanoo._rectOffset = renrevia._mailContent.gameObject.AddComponent<RectOffset>();
        // MailList is created with a RectTransform, so the cast holds.
        nanoo._rectOffset._rectOffset = (RectTransform)new GameObject("MailList", typeof(RectTransform)).transform;
        // Mail prefabs are indexed by kind 0 to 4. BuildShop later reads kind 2, so this loop has
        // to come first.
        renrevia._mailPrefab = new GameObject[5];
        for (int k = 0; k < 5; k++)
            renrevia._mailPrefab[k] = MailPrefab(k);
        renrevia._couponText = MakeText("CouponText", _root);
        renrevia._rankingPopUp = PopUp("RankingPopUp");
        renrevia._rankingText = Texts("Ranking", 5, renrevia._rankingPopUp.gameObject);
        renrevia._forumPopUp = PopUp("ForumPopUp");
        renrevia._forumTitle = MakeText("ForumTitle", renrevia._forumPopUp.gameObject);
        renrevia._forumText = MakeText("ForumText", renrevia._forumPopUp.gameObject);
        Buttons(renrevia._forumPopUp.gameObject, 53);
        renrevia._helpUrl = "https://example.invalid/help";
        renrevia._forumUrl = "https://example.invalid/forum";
        renrevia._versionCode = 10;
        renrevia._obraNix._facebookUrl = "https://example.invalid/facebook";
        renrevia._obraNix._twitterUrl = "https://example.invalid/twitter";

        // BuildShop reads _renreVia and the main panels, both of which are set above.
        BuildShop(parent, nanoo);
    }

    /// <summary>
    /// A label, so that `show` lists the object while it is shown.
    /// </summary>
    private static void Label(params GameObject[] objs)
    {
        foreach (GameObject obj in objs)
            obj.AddComponent<Text>().text = "shown";
    }

    private static RectTransform UI(string name, GameObject parent)
    {
        // The object is made with a RectTransform, so the cast on return holds. Passing false to
        // SetParent keeps its local values rather than its world position.
        GameObject obj = new GameObject(name, typeof(RectTransform));
        obj.transform.SetParent(parent.transform, false);
        return (RectTransform)obj.transform;
    }

    /// <summary>
    /// The tall-screen layout of a scene (Intro, Select, Play), with its canvas scaler.
    /// </summary>
    private static SafeAreaController SafeArea(GameObject root)
    {
        SafeAreaController safe = Add<SafeAreaController>("SafeArea", root);
        safe._cs = new CanvasScaler[] { Add<CanvasScaler>("Canvas", root) };
        // A matchWidthOrHeight of 1 scales the canvas by screen height alone.
        safe._cs[0].matchWidthOrHeight = 1f;
        return safe;
    }

    /// <summary>
    /// A mail of one kind (0 diamonds, 1 coins, 2 buff, 3 artifact rolls, 4 special box).
    /// </summary>
    private static GameObject MailPrefab(int kind)
    {
        GameObject prefab = new GameObject("Mail" + kind);
        prefab.SetActive(false);
        Mail mail = prefab.AddComponent<Mail>();
        mail._kindNum = kind;
        mail._bigNumber = _root.GetComponent<BigNumber>();
        mail._popUpManager = _popUpManager;
        mail._title = MakeText("MailTitle", prefab);
        // The title comes from a five-entry array indexed by kind, so kind has to be 0 to 4; kind
        // 2 gets "Buff".
        mail._title.text = new[] { "Diamonds", "Coins", "Buff", "Artifact", "Box" }[kind];
        mail._countText = MakeText("MailCount", prefab);
        mail._msgText = MakeText("MailMsg", prefab);
        mail._limitTimeText = MakeText("MailTime", prefab);
        mail._btn = Make("MailBtn", prefab);
        return prefab;
    }

    /// <summary>
    /// Builds the shop panel's coin box and buttons, the product list, both make-double buffs, the
    /// ad manager with offline coins, the stork, the warrior level and the artifacts. Several
    /// objects are made inactive, wired, and only then activated, so each becomes active only once
    /// its fields are filled.
    /// </summary>
    private static void BuildShop(ParentComponent parent, NaNooManager nanoo)
    {
        GameManager gm = _gameManager;
        GameObject shopPanel = gm._mainPanel[4];
        ShopItem coinBox = Add<ShopItem>("CoinBox", shopPanel);
        coinBox._monCoinText = MakeText("CoinBoxCoin", coinBox.gameObject);
        coinBox._calculNum = 100;
        coinBox._itemMove = 5;
        coinBox._price = 50;
        coinBox._buyBtnImage = Add<Image>("CoinBoxBtn", coinBox.gameObject);
        Buttons(shopPanel, 30, 31, 32, 33, 34, 35, 36, 56, 58, 59, 63, 65, 67, 68, 75);

        ShopManager shop = _shopManager = Add<ShopManager>("ShopManager", _root);
        shop._productId = new string[15];
        shop._productDia = new double[15];
        // Fifteen products, product_0 to product_14, with diamonds growing by 100: product_0 gives
        // 100 and product_14 gives 1500.
        for (int i = 0; i < 15; i++)
        {
            shop._productId[i] = "product_" + i;
            shop._productDia[i] = 100 * (i + 1);
        }
        _tapjoy = Add<TapjoyManager>("TapjoyManager", _root);

        Ad_MakeDouble adDouble = Add<Ad_MakeDouble>("AdMakeDouble", _root);
        // There are two make-double sources: the ad one with a 600 timer and the shop one with a
        // 3600 timer. Each icon calls back to its own Ad_MakeDouble and starts hidden.
        adDouble._buffIcon = Timer<BuffOnOff>("AdBuffIcon", 600f);
        adDouble._buffIcon._callBack = adDouble;
        adDouble._buffIcon.gameObject.SetActive(false);
        Ad_MakeDouble shopDouble = Add<Ad_MakeDouble>("ShopMakeDouble", _root);
        ShopBuff buff = _shopBuff = Add<ShopBuff>("ShopBuff", shopPanel, false);
        ShopBuffOnOff buffIcon = Timer<ShopBuffOnOff>("ShopBuffIcon", 3600f);
        buffIcon._callBack = shopDouble;
        buffIcon._popUpManager = _popUpManager;
        buffIcon._shopBuff = buff;
        buffIcon._shopText = MakeText("ShopBuffTime", buff.gameObject);
        buffIcon.gameObject.SetActive(false);
        // Kind 2 is the buff mail, so it gets the shop buff icon; this needs _renreVia and its
        // mail prefabs from BuildPanels.
        _renreVia._mailPrefab[2].GetComponent<Mail>()._buffIcon = buffIcon.gameObject;
        shopDouble._buffIcon = buffIcon;
        // Index 0 is the ad buff icon and index 1 is the shop buff icon.
        gm._makeDoubleIcon = new GameObject[] { adDouble._buffIcon.gameObject, buffIcon.gameObject };
        // The main ShopBuff's _shopBuff points at itself, and the discount one's points at the
        // main one, so both reach the same object through that field.
        buff._shopBuff = buff;
        buff._ad_MakeDouble = adDouble;
        buff._shop_MakeDouble = shopDouble;
        buff._adBuffIcon = adDouble._buffIcon.gameObject;
        buff._shopBuffIcon = buffIcon;
        buff._price = 300;
        buff._buyBtnImage = Add<Image>("ShopBuffBtnImage", buff.gameObject);
        Buttons(buff.gameObject, 37);
        buff._buyBtn = _buttons[37];
        buff._lockBtn = Make("ShopBuffLock", buff.gameObject, false);
        buff._disCountBtn = Make("ShopBuffDisCount", buff.gameObject, false);
        // The discount is a second ShopBuff on the discount button, priced 150 against 300, whose
        // own Button calls its CheckPrice. It shares the buy, lock and discount objects with the
        // main one.
        ShopBuff disCount = buff._disCountBtn.AddComponent<ShopBuff>();
        buff._disCountBtn.AddComponent<Button>().onClick.AddListener(disCount.CheckPrice);
        disCount._disCount = true;
        disCount._price = 150;
        disCount._buyBtnImage = buff._disCountBtn.AddComponent<Image>();
        disCount._shopBuff = buff;
        disCount._shopBuffIcon = buffIcon;
        disCount._buyBtn = buff._buyBtn;
        disCount._lockBtn = buff._lockBtn;
        disCount._disCountBtn = buff._disCountBtn;
        buff.gameObject.AddComponent<OnEnableCoin>();
        // Activated only after OnEnableCoin and every field are in place.
        buff.gameObject.SetActive(true);
        nanoo._shopBuff = buff;
        nanoo._goblineShop = Add<GoblineShop>("SpecialBoxShop", _root);

        GameObject ads = Make("AdManager", _root, false);
        AdManager ad = _adManager = ads.AddComponent<AdManager>();
        ads.AddComponent<MintigralManager>();
        ad._treasureRate = 10;
        ad._addCoin = Add<WarriorUpgrade_OffAddCoin>("OffAddCoin", _root);
        ad._addCoin._offLinePopUp = PopUp("OffLinePopUp");
        ad._addCoin._offCoinText = MakeText("OffCoinText", ad._addCoin._offLinePopUp.gameObject);
        Buttons(ad._addCoin._offLinePopUp.gameObject, 27, 28);
        ads.SetActive(true);
        // The stork starts hidden and moves from x -4 to x 4 at speed 2, with a _delayTime of 120.
        // Button 19 is on the stork and button 18 is in its treasure popup.
        StorkMove stork = _stork = Add<StorkMove>("StorkMove", _root);
        stork._stork = Make("Stork", stork.gameObject, false).transform;
        stork._treasurePopUp = PopUp("TreasurePopUp");
        Buttons(stork._stork.gameObject, 19);
        Buttons(stork._treasurePopUp.gameObject, 18);
        Label(stork._stork.gameObject, stork._treasurePopUp.gameObject);
        stork._delayTime = 120f;
        stork._speed = 2f;
        stork._startX = -4f;
        stork._endX = 4f;

        WarriorUpgrade_Level level = Add<WarriorUpgrade_Level>("WarriorLevel", _root);
        level._levelText = MakeText("WarriorLevelText", level.gameObject);
        level._priceText = MakeText("WarriorLevelPrice", level.gameObject);
        level._initPrice = 100;
        level._priceRate = 1.1;
        level._hpUp = 100;

        // The artifact manager and the warrior level hold each other, and the server manager holds
        // the artifact manager too. Their holder stays inactive until all twenty artifacts are
        // made.
        GameObject artifacts = Make("ArtifactManager", _root, false);
        ArtifactManager manager = artifacts.AddComponent<ArtifactManager>();
        manager._warriorUpgrade_Level = level;
        level._artifactManager = manager;
        nanoo._artifactManager = manager;
        manager._buyBtnImage = Add<Image>("ArtifactBuyBtn", artifacts);
        manager._priceText = MakeText("ArtifactPrice", artifacts);
        manager._priceBtn = manager._buyBtnImage.gameObject.AddComponent<Button>();
        manager._priceBtn.onClick.AddListener(manager.CheckPrice);
        // Typed as Artifact_03 and sized by _artifactTypes, so index i here is the same index that
        // Artifact uses.
        manager._artifacts = new Artifact_03[_artifactTypes.Length];
        for (int i = 0; i < _artifactTypes.Length; i++)
            manager._artifacts[i] = Artifact(i, artifacts, parent);
        artifacts.SetActive(true);
    }

    /// <summary>
    /// Builds the artifact at one index under the inactive holder. It sets the component type from
    /// _artifactTypes, a save name such as Art5_, a level cap of 10, the texts, the image and the
    /// cheat button, then the links that depend on its type.
    /// </summary>
    private static Artifact_03 Artifact(int index, GameObject parent, ParentComponent root)
    {
        GameObject obj = Make("Artifact" + index, parent, false);
        Artifact_03 artifact = (Artifact_03)obj.AddComponent(_artifactTypes[index]);
        artifact._saveName = "Art" + index + "_";
        artifact._maxLevel = 10;
        Artifact_00 floating = artifact as Artifact_00;
        // The shown step is the one each artifact writes with.
        artifact._calculNum = floating != null || index == 10 || index == 12 ? 1 : 10;
        artifact._image = obj.AddComponent<Image>();
        artifact._image.sprite = new Sprite(obj.name);
        artifact._name = MakeText("ArtifactName" + index, obj);
        artifact._name.text = obj.name;
        artifact._curLevelText = MakeText("ArtifactLevel" + index, obj);
        artifact._curInfoText = MakeText("ArtifactInfo" + index, obj);
        artifact._nextInfoText = MakeText("ArtifactNext" + index, obj);
        artifact._cheatBtn = Make("ArtifactCheat" + index, obj);
        // An Artifact_00 at index 19 gets a float step of 2.4; any other Artifact_00 gets 1.
        if (floating != null)
            floating._calculNumFloat = index == 19 ? 2.4f : 1f;
        // Artifacts 4, 7 and 8 raise bonus 1 of the weapons; 1 raises it for the pets.
        Artifact_01 first = artifact as Artifact_01;
        // An Artifact_01 is tied to the pet's PlayerWpState, equip index 3.
        if (first != null)
            first._playerWpState = root._equips[3].GetComponent<PlayerWpState>();
        Artifact_04 weapon = artifact as Artifact_04;
        if (weapon != null)
        {
            // Maps the index to a weapon type: 4 gives 4 - 4 = 0 (Sword), 7 gives 7 - 6 = 1
            // (Shield) and 8 gives 8 - 6 = 2 (Helmet). That save number also picks the equip.
            artifact._saveNum = index < 7 ? index - 4 : index - 6;
            weapon._playerWpState = root._equips[artifact._saveNum].GetComponent<PlayerWpState>();
        }
        Artifact_15 star = artifact as Artifact_15;
        if (star != null)
            star._equipStar = root._equipStar;
        obj.SetActive(true);
        return artifact;
    }

    /// <summary>
    /// The buttons that a popup or panel holds, made in it; BuildButtons makes the others.
    /// </summary>
    private static void Buttons(GameObject holder, params int[] nums)
    {
        // Each call writes _buttons[num], so a number given twice keeps the later object.
        foreach (int num in nums)
            _buttons[num] = Make("Btn" + num, holder);
    }

    /// <summary>
    /// One object a button, "Btn" + its number, whose tap runs BtnAni.AniEndEvent (the end of its
    /// press clip); every button sees the managers, and a button in a popup closes that popup.
    /// Those its popup or panel does not hold are under the root; 60 and 61 are the goblin shop's.
    /// </summary>
    private static void BuildButtons(ParentComponent parent)
    {
        // Numbers 0 to 75 match the 76 slots of _buttons. Numbers 60 and 61 are skipped because
        // BuildPopUps already gave the goblin shop's price buttons their own BtnAni with those
        // numbers.
        for (int num = 0; num <= 75; num++)
        {
            if (num == 60 || num == 61)
                continue;
            // A recorded button keeps its popup or panel as its parent; any other number gets a
            // new object under the root.
            GameObject obj = _buttons[num] != null ? _buttons[num] : Make("Btn" + num, _root);
            BtnAni btn = obj.AddComponent<BtnAni>();
            btn._num = num;
            btn._playerState = parent._playerState;
            btn._story = _story;
            btn._renreViaManager = _renreVia;
            btn._clickPannel = _clickPannel;
            btn._shopManager = _shopManager;
            btn._tapjoyManager = _tapjoy;
            btn._shopBuff = _shopBuff;
            btn._optionManager = parent._optionManager;
            btn._storkMove = _stork;
            btn._adManager = _adManager;
            btn._gameManager = _gameManager;
            btn._popUpManager = _popUpManager;
            btn._stageManager = parent._stageManager;
            // This reads the offline coin object from the ad manager, so BuildShop has to have
            // run.
            btn._addCoin = _adManager._addCoin;
            // A button takes its holder's Animator when the holder has one, as popups made by
            // PopUp do; otherwise it gets an Animator of its own.
            btn._animator = obj.transform.parent.GetComponent<Animator>();
            if (btn._animator == null)
                btn._animator = obj.AddComponent<Animator>();
            btn._button = obj.AddComponent<Button>();
            btn._button.onClick.AddListener(btn.AniEndEvent);
            btn._equipWeapon = parent._equips;
            btn._weaponBook = parent._weaponBook;
        }
    }
}
