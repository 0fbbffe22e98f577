/*
 * Registers a builder for each scene name and, in each builder, assembles that scene's object tree
 * in code. A builder clears static delegates, creates an inactive root, then adds and wires
 * components through small layered helpers, and activates the root as its last step. Make creates
 * and parents an object, Add puts a component on it, and Sound, Popup, Many and MakeLoad build on
 * those two. Intro and Select share the load bar and button sound setup.
 */
using System;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the scene files hold them: the objects, their components
/// and references, and the clip events of their animations. Data and wiring only.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Fifteen names, so BuildIntro makes fifteen SetLanguage objects, Lang0 to Lang14, in this
    /// order; the array's length sets that count.
    /// </summary>
    private static readonly string[] _languages = { "English", "Korean", "French", "German", "Indonesian", "Italian", "Japanese",
        "Portuguese", "Russian", "Spanish", "Turkish", "ChineseSimplified", "ChineseTraditional", "Thai", "Vietnamese" };

    public static void Register()
    {
        SceneManager.AddBuilder("Intro", BuildIntro);
        SceneManager.AddBuilder("Select", BuildSelect);
        // Play and Tutorial share BuildPlay, which gets true only for Tutorial.
        SceneManager.AddBuilder("Play", () => BuildPlay(false));
        SceneManager.AddBuilder("Tutorial", () => BuildPlay(true));
    }

    /// <summary>
    /// The game subscribes in OnEnable (and to the ad SDK in Start) and never unsubscribes, so a
    /// new scene starts with the static events of the old one cleared.
    /// </summary>
    private static void ClearEvents()
    {
        MobvistaManager.onRewardedVideoClosedEvent = null;
        // Every static field of delegate type in GameManager's assembly is set to null. This
        // covers the hidden backing fields of field-like static events, such as
        // GameManager.MoveEvent and CheckPriceColor.CheckPriceColorEvent.
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    field.SetValue(null, null);
            }
        }
    }

    private static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // Activity is set before parenting. With a null parent the object stays a root, and
        // SetParent with false keeps its local placement rather than its world placement.
        obj.SetActive(active);
        if (parent != null)
            obj.transform.SetParent(parent.transform, false);
        return obj;
    }

    private static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    private static Text MakeText(string name, GameObject parent, bool active = true)
    {
        return Add<Text>(name, parent, active);
    }

    private static PlayOneShot Sound(string name, GameObject parent)
    {
        PlayOneShot sound = Add<PlayOneShot>(name, parent);
        sound.gameObject.AddComponent<AudioSource>();
        // The clip is named after its object, e.g. BtnSound.
        sound._clip = new AudioClip(name);
        return sound;
    }

    private static Animator Popup(string name, GameObject parent)
    {
        // Popups start inactive.
        return Add<Animator>(name, parent, false);
    }

    private static GameObject[] Many(string name, int count, GameObject parent, bool active)
    {
        GameObject[] objs = new GameObject[count];
        // The index is appended to the name, so Many("AgreeMark", 2, ...) gives AgreeMark0 and
        // AgreeMark1.
        for (int i = 0; i < count; i++)
            objs[i] = Make(name + i, parent, active);
        return objs;
    }

    private static Load MakeLoad(GameObject root)
    {
        Load load = Add<Load>("Load", root);
        // The loading group starts hidden, and the slider lives under it.
        load._loading = Make("Loading", root, false);
        load._slider = Add<Slider>("LoadingBar", load._loading);
        return load;
    }

    private static void BuildIntro()
    {
        ClearEvents();
        // The root stays inactive while the tree is wired.
        GameObject root = Make("Intro", null, false);
        IntroManager intro = Add<IntroManager>("IntroManager", root);
        intro._load = MakeLoad(root);
        intro._btn = Sound("BtnSound", root);
        intro._setLanguage = new SetLanguage[_languages.Length];
        for (int i = 0; i < _languages.Length; i++)
        {
            intro._setLanguage[i] = Add<SetLanguage>("Lang" + i, root);
            intro._setLanguage[i]._Language = _languages[i];
        }
        intro._caution = Make("Caution", root);
        intro._startBtn = Make("PlayBtn", root, false);
        intro._permissionPopUp = Popup("PermissionPopUp", root);
        intro._gDRPPopUp = Popup("ConsentPopUp", root);
        intro._gDRPMark = Many("AgreeMark", 2, intro._gDRPPopUp.gameObject, false);
        MakeText("ConsentText", intro._gDRPPopUp.gameObject).text = "Privacy consent";
        // Only the first mark gets the Agreed label.
        MakeText("AgreeText", intro._gDRPMark[0]).text = "Agreed";
        MakeText("PlayText", intro._startBtn).text = "Play";

        // The title clip shows the start button at its end.
        intro._titleImageAni = Add<Animator>("Title", root);
        // The animator starts disabled, with Title as its entry state and one AniSuccess event at
        // time 1 of that clip.
        intro._titleImageAni.enabled = false;
        intro._titleImageAni.entryState = "Title";
        intro._titleImageAni.AddEvent("Title", 1f, "AniSuccess");
        AniEvent titleEvent = intro._titleImageAni.gameObject.AddComponent<AniEvent>();
        titleEvent._introManager = intro;
        titleEvent._animator = intro._titleImageAni;
        SafeArea(root)._introScale = UI("TitleGroup", root);
        // Activation comes only after every reference above is set.
        root.SetActive(true);
    }

    private static void BuildSelect()
    {
        ClearEvents();
        GameObject root = Make("Select", null, false);
        SelectManager select = Add<SelectManager>("SelectManager", root);
        select._load = MakeLoad(root);
        select._btn = Sound("BtnSound", root);
        select._boom = Sound("BoomSound", root);
        select._warrior = Many("Warrior", 2, root, true);
        // Warrior 0 shows first, with the left button hidden and the right one shown.
        select._warrior[1].SetActive(false);
        MakeText("WarriorName0", select._warrior[0]).text = "Warrior 0";
        MakeText("WarriorName1", select._warrior[1]).text = "Warrior 1";
        select._rightBtn = Make("RightBtn", root);
        select._leftBtn = Make("LeftBtn", root, false);
        select._playBtn = Make("PlayBtn", root);
        select._smokeAni = Popup("Smoke", root);

        // The smoke clip's events reach a SelectManager on the smoke object, wired like the first.
        SelectManager smoke = select._smokeAni.gameObject.AddComponent<SelectManager>();
        // This second manager gets only the smoke animator and the two arrow buttons, not the load
        // bar or the sounds.
        smoke._smokeAni = select._smokeAni;
        smoke._rightBtn = select._rightBtn;
        smoke._leftBtn = select._leftBtn;
        // AniEndEvent fires halfway through the clip, and SmokeEnd fires at its end.
        select._smokeAni.AddEvent("Smoke", 0.5f, "AniEndEvent");
        select._smokeAni.AddEvent("Smoke", 1f, "SmokeEnd");
        SafeArea(root)._warrior = select._warrior;
        // As in Intro, the root is activated last.
        root.SetActive(true);
    }
}
