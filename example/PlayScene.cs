/*
 * Builds the Play or Tutorial scene in one call, BuildPlay, which makes the root, the pool and the
 * shared managers. It then runs BuildPopUps, BuildForge, BuildBattle, BuildPanels and BuildButtons
 * in that order, because each later step reads objects an earlier one made. Every object made
 * through Prefab is collected in _prefabs and handed at the end to an EquipObjectPool whose
 * container is the inactive Pool object. With the tutorial flag, book 0 gets a PlayFirst, which is
 * then linked to the save data. The static fields hold the scene being built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Play scene (and Tutorial, which is Play with PlayFirst): every manager under one root that
/// hands them on through ParentComponent, the four forges, the battle, the popups and the buttons.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The number of tiers per equipment type; it sizes each type's names, pieces and book slots,
    /// and the pet bodies.
    /// </summary>
    public const int Tiers = 40;
    /// <summary>
    /// Sizes every per-chapter array: the monster lists, max bosses, backgrounds and achievement
    /// ids.
    /// </summary>
    public const int Chapters = 8;
    /// <summary>
    /// Indexed by type: 0 Sword, 1 Shield, 2 Helmet, 3 Pet. Index 3 is the only type made as
    /// EquipPet.
    /// </summary>
    private static readonly string[] _typeNames = { "Sword", "Shield", "Helmet", "Pet" };

    /// <summary>
    /// The objects of the scene being built; each BuildPlay call replaces all of them.
    /// </summary>
    private static GameObject _root;
    private static GameObject _pool;
    /// <summary>
    /// Every prefab made through Prefab, handed to the equip pool at the end of BuildPlay.
    /// </summary>
    private static List<GameObject> _prefabs;
    private static GameManager _gameManager;
    private static PopUpManager _popUpManager;
    private static GameObject[] _buttons;

    private static void BuildPlay(bool tutorial)
    {
        ClearEvents();
        // The root and the pool start inactive, and the root is activated only after every part is
        // built.
        _root = Make(tutorial ? "Tutorial" : "Play", null, false);
        _pool = Make("Pool", null, false);
        _prefabs = new List<GameObject>();
        _buttons = new GameObject[76];
        ParentComponent parent = _root.AddComponent<ParentComponent>();
        _root.AddComponent<BigNumber>();
        CheckPriceColor priceColor = _root.AddComponent<CheckPriceColor>();
        priceColor._buyColor = Color.white;
        priceColor._notBuyColor = new Color(0.5f, 0.5f, 0.5f, 1f);

        GameObject server = Make("PlayNANOO", _root);
        server.AddComponent<PlayNANOO.Plugin>();
        server.AddComponent<PlayNANOO.EventHandler>();

        // The game manager and popup manager go into the static fields first, because Effect,
        // Closing, Monster and Timer read them.
        _gameManager = Add<GameManager>("GameManager", _root);
        _popUpManager = Add<PopUpManager>("PopUpManager", _root);
        EquipChange equipChange = _root.AddComponent<EquipChange>();
        equipChange._box = Make("EquipBox", _root, false);
        equipChange._box.AddComponent<Image>();
        // The equip box hides itself at the end of its Exit clip.
        Closing(equipChange._box.AddComponent<Animator>(), "Exit");
        parent._gameManager = _gameManager;
        parent._popUpManager = _popUpManager;
        parent._soundManager = MakeSounds();
        parent._stageManager = Add<StageManager>("StageManager", _root);
        parent._playerState = Add<PlayerState>("PlayerState", _root);
        parent._optionManager = Add<OptionManager>("OptionManager", _root);
        parent._generator = Add<Generator>("Generator", _root);
        parent._equipStar = Add<EquipStar>("EquipStar", _root);
        parent._equips = new EquipWeapon[4];
        parent._weaponBook = new WeaponBook[4];
        for (int t = 0; t < 4; t++)
        {
            // Indices 0 to 2 get an EquipWeapon and index 3 gets an EquipPet. Each also gets a
            // PlayerWpState and a WeaponBook, named Book0 to Book3.
            parent._equips[t] = t < 3 ? Add<EquipWeapon>(_typeNames[t], _root) : Add<EquipPet>(_typeNames[t], _root);
            parent._equips[t].gameObject.AddComponent<PlayerWpState>();
            parent._weaponBook[t] = Add<WeaponBook>("Book" + t, _root);
        }

        // This order is required. BuildPanels reads the forge's tap folders and the reward popup,
        // BuildShop reads the mail prefabs from BuildPanels, and BuildButtons reads the managers
        // both of them set.
        BuildPopUps();
        BuildForge(parent, tutorial);
        BuildBattle(parent);
        BuildPanels(parent);
        BuildButtons(parent);
        if (tutorial)
            parent._weaponBook[0]._playFirst._saveLoadData = parent._equipStar._saveLoadData;

        EquipObjectPool pool = Add<EquipObjectPool>("EquipObjectPool", _root);
        // ToArray copies the list at this point, so a prefab made later would not reach the pool.
        pool.prefabs = _prefabs.ToArray();
        pool.amountToBuffer = new int[0];
        pool.defaultBufferAmount = 1;
        pool.containerObject = _pool;
        _root.SetActive(true);
    }

    private static SoundManager MakeSounds()
    {
        SoundManager sound = Add<SoundManager>("SoundManager", _root);
        sound._btn = Sound("BtnSound", sound.gameObject);
        sound._boom = Sound("BoomSound", sound.gameObject);
        sound._coin = Sound("CoinSound", sound.gameObject);
        sound._error = Sound("ErrorSound", sound.gameObject);
        sound._hammer = Sound("HammerSound", sound.gameObject);
        sound._lvUp = Sound("LvUpSound", sound.gameObject);
        sound._upgrade = Sound("UpgradeSound", sound.gameObject);
        sound._yeah = Sound("YeahSound", sound.gameObject);
        return sound;
    }

    /// <summary>
    /// A prefab: an inactive object outside the scene, in the one pool.
    /// </summary>
    private static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        // The tags used are ObjPool for effects, lightning and the goblin bag, plus Monster, Boss,
        // Equip, Star, PetGround and PetSky.
        prefab.tag = tag;
        _prefabs.Add(prefab);
        return prefab;
    }

    /// <summary>
    /// A one-shot effect whose clip ends by putting it back in the pool.
    /// </summary>
    private static GameObject Effect(string name)
    {
        GameObject fx = Prefab(name, "ObjPool");
        Animator animator = fx.AddComponent<Animator>();
        animator.entryState = "Play";
        // The effect starts in Play and calls DestroyAniEvent at 0.5; its AniEvent gets the game
        // manager for that call.
        animator.AddEvent("Play", 0.5f, "DestroyAniEvent");
        fx.AddComponent<AniEvent>()._gameManager = _gameManager;
        return fx;
    }

    /// <summary>
    /// A popup's close clip hides it at its end.
    /// </summary>
    private static Animator Closing(Animator animator, string state)
    {
        // Each call adds an AniEvent that holds the game manager, and BuildPopUps reads the equip
        // popup's one back with GetComponent.
        animator.AddEvent(state, 0.3f, "SetActiveFalse");
        animator.gameObject.AddComponent<AniEvent>()._gameManager = _gameManager;
        return animator;
    }

    private static Animator PopUp(string name)
    {
        return Closing(Popup(name, _root), "Close");
    }

    /// <summary>
    /// Text names are zero-based, e.g. Ranking0, while Sprites numbers from 1, e.g. Warrior1 and
    /// Warrior2.
    /// </summary>
    private static Text[] Texts(string name, int count, GameObject parent)
    {
        Text[] texts = new Text[count];
        for (int i = 0; i < count; i++)
            texts[i] = MakeText(name + i, parent);
        return texts;
    }

    private static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite(name + (i + 1));
        return sprites;
    }

    /// <summary>
    /// Makes every root popup with its texts and images, the message lists, the two buff popups,
    /// the loading popup and the four goblin shops.
    /// </summary>
    private static void BuildPopUps()
    {
        PopUpManager pop = _popUpManager;
        Animator equipPopUp = PopUp("EquipPopUp");
        // The AniEvent read here is the one Closing added to the equip popup. It gets that popup's
        // Animator, and the Open clip calls EquipEventMiddle at 1.
        pop._equipAniEvent = equipPopUp.gameObject.GetComponent<AniEvent>();
        pop._equipAniEvent._animator = equipPopUp;
        equipPopUp.AddEvent("Open", 1f, "EquipEventMiddle");
        pop._equipImage = Add<Image>("EquipImage", equipPopUp.gameObject);
        pop._equipNameText = MakeText("EquipName", equipPopUp.gameObject);
        pop._equipPowerText = MakeText("EquipPower", equipPopUp.gameObject);
        pop._bookPopUp = PopUp("BookPopUp");
        pop._bookImage = Add<Image>("BookImage", pop._bookPopUp.gameObject);
        pop._bookNameText = MakeText("BookName", pop._bookPopUp.gameObject);
        pop._bookNumText = MakeText("BookNum", pop._bookPopUp.gameObject);
        pop._artifactPopUp = PopUp("ArtifactPopUp");
        pop._artifactImage = Add<Image>("ArtifactImage", pop._artifactPopUp.gameObject);
        pop._artifactNameText = MakeText("ArtifactName", pop._artifactPopUp.gameObject);
        pop._cautionPopUpAni = PopUp("CautionPopUp");
        // Message counts: six caution, six fail, five load, two goblin caution and two buff mail
        // texts.
        pop._cautionText = Messages("Caution", 6, pop._cautionPopUpAni);
        pop._failPopUp = PopUp("FailPopUp");
        pop._failText = Messages("Fail", 6, pop._failPopUp);
        pop._loadPopUp = PopUp("LoadPopUp");
        pop._loadText = Messages("Load", 5, pop._loadPopUp);
        pop._goblineCautionPopUp = PopUp("GoblineCautionPopUp");
        pop._goblineCautionText = Messages("GoblineCaution", 2, pop._goblineCautionPopUp);
        pop._buffMailPopUp = PopUp("BuffMailPopUp");
        pop._buffMailText = Messages("BuffMail", 2, pop._buffMailPopUp);
        Buttons(pop._buffMailPopUp.gameObject, 26);
        pop._buffPopUp = new Animator[2];
        pop._buffTimerText = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            pop._buffPopUp[i] = PopUp("BuffPopUp" + i);
            pop._buffTimerText[i] = MakeText("BuffTimer" + i, pop._buffPopUp[i].gameObject);
        }
        pop._rewardAlramPopUp = PopUp("RewardAlramPopUp");
        Buttons(pop._rewardAlramPopUp.gameObject, 24);
        // The loading popup is a plain inactive object with no closing clip.
        pop._loadingPopUp = Make("LoadingPopUp", _root, false);
        pop._goblineShopPopUp = PopUp("GoblineShopPopUp");
        pop._goblineShop = new GoblineShop[4];
        for (int i = 0; i < 4; i++)
        {
            GoblineShop shop = Add<GoblineShop>("GoblineShop" + i, pop._goblineShopPopUp.gameObject);
            // Each goblin shop has one bought mark and two price objects; only the first price
            // object becomes a button.
            shop._buyCheck = Many("GoblineBought" + i + "_", 1, shop.gameObject, false);
            shop._priceBtn = Many("GoblinePrice" + i + "_", 2, shop.gameObject, false);
            BtnAni buy = shop._priceBtn[0].AddComponent<BtnAni>();
            // Shop 0 gets number 60 and shops 1 to 3 all get 61, the two numbers that BuildButtons
            // skips.
            buy._num = i == 0 ? 60 : 61;
            buy._goblineShop = shop;
            buy._button = shop._priceBtn[0].AddComponent<Button>();
            buy._button.onClick.AddListener(buy.AniEndEvent);
            shop._priceText = MakeText("GoblinePriceText" + i, shop.gameObject);
            shop._itemImage = Add<Image>("GoblineItem" + i, shop.gameObject);
            pop._goblineShop[i] = shop;
        }
    }

    /// <summary>
    /// A message popup: one text object a message, "Text" + number.
    /// </summary>
    private static GameObject[] Messages(string name, int count, Animator popUp)
    {
        GameObject[] messages = Many(name + "Text", count, popUp.gameObject, false);
        foreach (GameObject message in messages)
            message.AddComponent<Text>().text = message.name;
        return messages;
    }

    /// <summary>
    /// Builds the forge side: coin and diamond texts, the effects, four tap folders with hammers,
    /// the auto make and auto combine timers, four bags, each type's forty pieces and its book, the
    /// pet bodies, the star and the goblin bag. In the tutorial it also adds PlayFirst.
    /// </summary>
    private static void BuildForge(ParentComponent parent, bool tutorial)
    {
        GameManager gm = _gameManager;
        gm._coinText = MakeText("CoinText", _root);
        gm._diamondText = MakeText("DiamondText", _root);
        gm._diamondScaleAni = gm._diamondText.gameObject.AddComponent<Animator>();
        gm._getCoinRate = new int[2];
        gm._maxPutNum = 128;
        gm._makeHammerXpos = new float[] { -2.5f, 2.5f };
        gm._makeHammerYpos = new float[] { -5f, -1f };
        gm._makeDelayTime = 10f;
        gm._makeFastRateUp = 50;
        gm._makeFastRateArt = new int[2];
        gm._anvilSkillTime = 60f;
        // Both arrays have two entries: the first is marked bought with a price of 0, and the
        // second is not bought and costs 300.
        gm._warriorPrice = new double[] { 0, 300 };
        gm._warriorBuy = new bool[] { true, false };
        gm._boomPrefab = Effect("Boom");
        gm._makeSavePrefab = Effect("MakeSave");
        gm._makeFastPrefab = new GameObject[] { Effect("MakeFast0"), Effect("MakeFast1") };
        gm._makeStarPrefab = Effect("MakeStar");
        gm._combineStarPrefab = Effect("CombineStar");
        gm._bonusStarPrefab = Effect("BonusStar");
        gm._lvUpPrefab = Effect("LvUp");
        gm._boxCoinPrefab = new GameObject[] { Effect("BoxCoin") };
        // The box coin effect also calls ItemSound at 0.5 of its LastMove clip, so its AniEvent
        // needs the sound manager.
        gm._boxCoinPrefab[0].GetComponent<Animator>().AddEvent("LastMove", 0.5f, "ItemSound");
        gm._boxCoinPrefab[0].GetComponent<AniEvent>()._soundManager = parent._soundManager;

        gm._tapForder = new GameObject[4];
        gm._curPutNum = new int[4];
        gm._curPutNumText = new Text[4];
        gm._hammer = new Animator[4];
        for (int t = 0; t < 4; t++)
        {
            // Only Tap0 starts active. Each hammer fires HammerSoundEvent at 0.2 in both its
            // Hammer and AutoHammer clips, then HammerAniEvent or AutoHammerAniEvent at 0.3, and
            // its AniEvent knows its type t.
            gm._tapForder[t] = Make("Tap" + t, _root, t == 0);
            gm._curPutNumText[t] = MakeText("PutNum" + t, _root);
            gm._hammer[t] = Add<Animator>("Hammer" + t, _root);
            gm._hammer[t].AddEvent("Hammer", 0.2f, "HammerSoundEvent");
            gm._hammer[t].AddEvent("Hammer", 0.3f, "HammerAniEvent");
            gm._hammer[t].AddEvent("AutoHammer", 0.2f, "HammerSoundEvent");
            gm._hammer[t].AddEvent("AutoHammer", 0.3f, "AutoHammerAniEvent");
            AniEvent hammer = gm._hammer[t].gameObject.AddComponent<AniEvent>();
            hammer._equips = parent._equips;
            hammer._hammerType = t;
            hammer._soundManager = parent._soundManager;
        }
        // The timer delays are 10 and 15, and both timers start with their full delay remaining.
        gm._autoMakeOnOff = Timer<AutoMakeOnOff>("AutoMake", 10f);
        gm._autoCombineOnOff = Timer<AutoCombineOnOff>("AutoCombine", 15f);

        for (int b = 0; b < 4; b++)
        {
            Bag bag = Add<Bag>("Bag" + b, _root);
            bag.gameObject.tag = "Pocket";
            // Bags sit at y -7.5 with x = -2.4 + 1.6b, so bag 0 is at -2.4 and bag 3 is at 2.4.
            bag.transform.position = new Vector3(-2.4f + 1.6f * b, -7.5f, 0f);
            bag.gameObject.AddComponent<CircleCollider2D>();
            bag._bagNum = b;
            bag._gameManager = gm;
            bag._soundManager = parent._soundManager;
            bag._bagIcon = Make("BagIcon" + b, bag.gameObject);
            bag._bagIcon.AddComponent<Animator>();
        }

        // Reassigned for each type, so after the loop it holds the Pet sprites, which become
        // _petImages below.
        Sprite[] heroSprites = null;
        for (int t = 0; t < 4; t++)
        {
            EquipWeapon equip = parent._equips[t];
            equip._type = t;
            equip._weaponBook = parent._weaponBook[t];
            equip._equipStar = parent._equipStar;
            equip._maxTearLevel = Tiers;
            equip._maxMakeTearLevel = 1;
            equip._defaultTearLevel = 1;
            equip._makeSaveRate = 2;
            equip._combineStarRate = 10;
            // Forty name texts go under an inactive holder and are set to names such as "Sword 1".
            // The forty pieces are named like Sword1, with tier i + 1.
            equip._objectsName = Texts(_typeNames[t] + "Name", Tiers, Make(_typeNames[t] + "Names", equip.gameObject, false));
            equip._objects = new GameObject[Tiers];
            heroSprites = Sprites(_typeNames[t], Tiers);
            for (int i = 0; i < Tiers; i++)
            {
                equip._objectsName[i].text = _typeNames[t] + " " + (i + 1);
                equip._objects[i] = Piece(_typeNames[t] + (i + 1), "Equip", equip, t, i + 1, heroSprites[i]);
            }
            PlayerWpState state = equip.GetComponent<PlayerWpState>();
            state._totalText = MakeText("Total" + t, _root);
            state._artifactBonus = new float[3];
            BuildBook(parent._weaponBook[t], equip, heroSprites, tutorial);
        }

        EquipPet pet = (EquipPet)parent._equips[3];
        pet._petForder = Make("PetFolder", _root).transform;
        // Four spots each, with x from -3 in steps of 0.8 (-3, -2.2, -1.4, -0.6); ground spots are
        // at y -1.5 and sky spots at y 1.
        pet._petGroundPos = Spots("PetGround", -3f, -1.5f);
        pet._petSkyPos = Spots("PetSky", -3f, 1f);
        pet._maxPutPetNum = 4;
        pet._petImages = heroSprites;
        pet._pets = new GameObject[Tiers];
        for (int i = 0; i < Tiers; i++)
        {
            // Tags alternate by tier: odd tiers get PetGround and even tiers get PetSky, so tier 1
            // is ground and tier 2 is sky.
            GameObject petPrefab = Prefab("PetBody" + (i + 1), i % 2 == 0 ? "PetGround" : "PetSky");
            Pet body = petPrefab.AddComponent<Pet>();
            body._tearLevel = i + 1;
            petPrefab.AddComponent<Animator>().AddEvent("Attack", 0.2f, "PetAttack");
            pet._pets[i] = petPrefab;
            Label(petPrefab);
        }

        EquipStar star = parent._equipStar;
        star._type = 0;
        // The star is a tier 0 piece, so Piece gives it a MouseEventStar and a power of 2^-1 =
        // 0.5.
        star._objects = new GameObject[] { Piece("Star", "Star", star, 0, 0, new Sprite("Star")) };
        star._objects[0].GetComponent<MouseEventEquip>()._typeNum = 0;
        star._wBook = parent._weaponBook;
        star._bonusStar = new int[2];
        star._maxTearLevel = Tiers;

        gm._goblineBagPrefab = Prefab("GoblineBag", "ObjPool");
        gm._goblineBagPrefab.AddComponent<CircleCollider2D>();
        MouseEventGobline bagEvent = gm._goblineBagPrefab.AddComponent<MouseEventGobline>();
        bagEvent._gameManager = gm;
        bagEvent._popUpManager = _popUpManager;
        bagEvent._equipStar = star;
        bagEvent._tearLevel = 1;

        // PlayFirst goes on book 0, and BuildPlay links its save data once BuildPanels has made
        // it.
        if (tutorial)
        {
            PlayFirst playFirst = Add<PlayFirst>("PlayFirst", _root);
            playFirst._load = MakeLoad(_root);
            parent._weaponBook[0]._playFirst = playFirst;
        }
    }

    /// <summary>
    /// A piece of one type and tier: its sprite, collider and drag handler (a star is tier 0).
    /// </summary>
    private static GameObject Piece(string name, string tag, EquipWeapon equip, int type, int tier, Sprite sprite)
    {
        GameObject piece = Prefab(name, tag);
        piece.AddComponent<SpriteRenderer>().sprite = sprite;
        piece.AddComponent<CircleCollider2D>();
        MouseEventEquip mouse = tier == 0 ? piece.AddComponent<MouseEventStar>() : piece.AddComponent<MouseEventEquip>();
        mouse._typeNum = type;
        mouse._tearLevel = tier;
        // Power doubles per tier: tier 1 gives 1, tier 5 gives 16 and tier 40 gives 2^39.
        mouse._power = Math.Pow(2, tier - 1);
        mouse._equip = equip;
        mouse._gameManager = _gameManager;
        mouse._popUpManager = _popUpManager;
        // Pet pieces get an extra Body child.
        if (type == 3)
            Make("Body", piece);
        return piece;
    }

    private static Transform[] Spots(string name, float x, float y)
    {
        Transform[] spots = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            spots[i] = Make(name + i, _root).transform;
            spots[i].position = new Vector3(x + 0.8f * i, y, 0f);
        }
        return spots;
    }

    /// <summary>
    /// T must be an AutoMakeOnOff, so the skill, buff and shop buff timers all take this path. The
    /// remaining time starts equal to the delay, and Skill then resets it to 0.
    /// </summary>
    private static T Timer<T>(string name, float delay) where T : AutoMakeOnOff
    {
        T timer = Add<T>(name, _root);
        timer._gameManager = _gameManager;
        timer._timerCountText = MakeText(name + "Time", timer.gameObject);
        timer._delayTime = timer._remainTime = delay;
        return timer;
    }

    /// <summary>
    /// Fills one type's book: save names such as BookCount2 and Book2_, a disabled slot button per
    /// tier, hide boxes, reward buttons and achievement ids like ACHIEVEMENT_2_7, then five book
    /// effects.
    /// </summary>
    private static void BuildBook(WeaponBook book, EquipWeapon equip, Sprite[] sprites, bool tutorial)
    {
        book._equipWeapon = equip;
        book._countSaveName = "BookCount" + equip._type;
        book._saveName = "Book" + equip._type + "_";
        book._bookMark = Make("BookMark" + equip._type, book.gameObject, false);
        book._btnMark = Make("BookBtnMark" + equip._type, book.gameObject, false);
        book._hideBox = new GameObject[Tiers];
        book._reward = new GameObject[Tiers];
        book._image = new Image[Tiers];
        book._rewardState = new int[Tiers];
        book._achieveId = new string[Tiers];
        for (int i = 0; i < Tiers; i++)
        {
            book._image[i] = Add<Image>("BookSlot" + equip._type + "_" + (i + 1), book.gameObject);
            book._image[i].sprite = sprites[i];
            // A tier's button is enabled once the tier is reached; its reward button shows while the
            // reward waits.
            int tier = i + 1;
            Button slot = book._image[i].gameObject.AddComponent<Button>();
            slot.enabled = false;
            // tier is declared inside the loop, so each listener keeps its own value. Capturing i
            // instead would give every listener the loop's final value, 40.
            slot.onClick.AddListener(() => book.ClickBookBtn(tier));
            book._hideBox[i] = Make("BookHide" + equip._type + "_" + (i + 1), book._image[i].gameObject);
            book._reward[i] = Make("BookReward" + equip._type + "_" + (i + 1), book._image[i].gameObject, false);
            book._reward[i].AddComponent<Button>().onClick.AddListener(() => book.ClickRewardBtn(tier));
            book._achieveId[i] = "ACHIEVEMENT_" + equip._type + "_" + (i + 1);
        }
        book._fxObjPool = Add<FxObjPool>("BookFx" + equip._type, book.gameObject);
        book._fxObjPool._fxAni = new Animator[5];
        for (int i = 0; i < 5; i++)
        {
            // Each effect is an inactive RectTransform under the book that hides itself at the end
            // of its Start clip.
            GameObject fx = new GameObject("BookFx" + equip._type + "_" + i, typeof(RectTransform));
            fx.transform.SetParent(book.gameObject.transform, false);
            fx.SetActive(false);
            book._fxObjPool._fxAni[i] = Closing(fx.AddComponent<Animator>(), "Start");
        }
    }
}
