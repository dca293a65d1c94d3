// The engine's part: builds each scene's objects as the scene would hold them and wires their buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene indices follow this order, as in the build settings.</summary>
    public static void Register()
    {
        Engine.AddScene("Home", Home);
        Engine.AddScene("Level", Level);
        Engine.AddScene("GamePlay1", GamePlay1);
        Engine.AddScene("Popup1", Popup1);
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        if (parent != null) go.transform.parent = parent;
        // The parent is set before the object is deactivated, so Obj(name, parent, false) gives an
        // inactive child.
        go.SetActive(active);
        return go;
    }

    static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>Missing art: a blank placeholder that carries its name.</summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Obj<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, string sprite, bool active = true)
    {
        // The sprite's name comes from the sprite argument and need not match the object's name,
        // as with the Star images that show StarOff.
        Image image = Obj<Image>(name, parent, active);
        image.sprite = Art(sprite);
        return image;
    }

    static Button ButtonFor(string name, Transform parent, UnityAction onClick)
    {
        // The button's image is named after the button itself. With a null onClick no listener is
        // added, and callers such as the level items, Sound and Close attach their own.
        Button button = Picture(name, parent, name).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Animator Clip(GameObject go, params object[] events)
    {
        Animator animator = go.AddComponent<Animator>();
        // Events come as flat pairs of time then name. Each time is unboxed with (float), so it
        // must be passed as a float such as 1f; an int throws InvalidCastException, and an odd
        // count throws IndexOutOfRangeException. With no events the Animator's list stays empty.
        for (int i = 0; i < events.Length; i += 2)
            animator.Events.Add(new KeyValuePair<float, string>((float)events[i], (string)events[i + 1]));
        return animator;
    }

    static Camera MainCamera()
    {
        GameObject go = Obj("Main Camera");
        go.tag = "MainCamera";
        // The camera sits at z -10, behind sprites placed at z 0, and is tagged MainCamera.
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    /// <summary>Clip i is the effect that PlaySoundEffect(i) plays.</summary>
    static void Sound()
    {
        SoundController sound = Obj<SoundController>("SoundController");
        sound.Clips = new List<AudioClip>();
        foreach (string clip in new[] { "click", "blast", "gift", "death", "effect4", "effect5", "win" })
            sound.Clips.Add(new AudioClip { name = clip });
        // Effects and footsteps get separate AudioSources, so stopping the looping footsteps
        // source leaves a one-shot effect on the other source playing.
        sound.EffectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.FootstepSource = sound.gameObject.AddComponent<AudioSource>();
        sound.FootstepSource.clip = new AudioClip { name = "footsteps" };
        sound.FootstepSource.loop = true;
    }

    static void Home()
    {
        MainCamera();
        Sound();
        Transform canvas = Obj("Canvas").transform;

        HomePage home = Obj<HomePage>("HomePage", canvas);
        home.SoundOn = Art("SoundOn");
        home.SoundOff = Art("SoundOff");
        ButtonFor("Play", canvas, home.ButtonPlayClicked);
        home.Sound = ButtonFor("Sound", canvas, null).GetComponent<Image>();
        // The lambda hands the Sound button's own Image to ButtonSoundClicked.
        home.Sound.GetComponent<Button>().onClick.AddListener(() => home.ButtonSoundClicked(home.Sound));
        ButtonFor("Quit", canvas, home.ButtonQuitClicked);
        ButtonFor("Quest", canvas, home.ButtonQuestClicked);
        ButtonFor("Christmas", canvas, home.ButtonChristmasClick);
        ButtonFor("MoreGame", canvas, home.ButtonMoreGameClicked);
        ButtonFor("Share", canvas, home.ButtonShareClicked);

        GameObject api = Obj("API");
        api.AddComponent<API>();
        api.AddComponent<ManagerAds>();
        Obj<FacebookController>("FacebookController");
        Obj<QcTime>("QcTime");
        DemoCallQc demo = Obj<DemoCallQc>("DemoCallQc", canvas);
        demo.BtnShowQcFull = ButtonFor("ShowQcFull", demo.transform, null);
        demo.BtnShowQc = ButtonFor("ShowQc", demo.transform, null);

        PopupQuit quit = Obj<PopupQuit>("PopupQuit", canvas);
        // Exit hangs on the canvas, not under the popup; Yes, No and Rate are children of the
        // Popup image.
        ButtonFor("Exit", canvas, quit.ShowPopUp);
        quit.Popup = Picture("Popup", quit.transform, "PopupQuit").gameObject;
        ButtonFor("Yes", quit.Popup.transform, quit.YesClick);
        ButtonFor("No", quit.Popup.transform, quit.NoClick);
        ButtonFor("Rate", quit.Popup.transform, quit.RateClick);

        PlayerStyle style1 = ButtonFor("Style1", canvas, null).gameObject.AddComponent<PlayerStyle>();
        PlayerStyle style2 = ButtonFor("Style2", canvas, null).gameObject.AddComponent<PlayerStyle>();
        style1.Style = 1;
        style2.Style = 2;
        foreach (PlayerStyle style in new[] { style1, style2 })
        {
            style.OnSprite = Art("StyleOn");
            style.OffSprite = Art("StyleOff");
        }
        // Each style button gets the other button's Image as OtherButton, linking the two both
        // ways.
        style1.OtherButton = style2.GetComponent<Image>();
        style2.OtherButton = style1.GetComponent<Image>();

        Paths paths = Obj<Paths>("Paths");
        // Bird is a new root object, and the Paths component only gets its transform as the
        // target.
        paths.target = Obj("Bird").transform;
    }
}
