using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as the host builds them, since scene files are not written: the objects each scene
/// holds, with the public fields wired as the inspector would. Art is blank sprites and silent clips.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are both the keys given to Host.AddScene and the scene names written into script
    /// fields below, so the two uses stay in step only through these constants.
    /// </summary>
    public const string Menu = "MainMenu", Level = "Level";

    public static void Register()
    {
        Host.AddScene(Menu, BuildMainMenu);
        Host.AddScene(Level, BuildLevel);
    }

    /// <summary>
    /// The object goes into the current scene as soon as it is made.
    /// </summary>
    public static GameObject Obj(string name, params Type[] components) { return new GameObject(name, components); }

    /// <summary>
    /// A child is placed in or out of the scene with its parent, so children of a prefab stay out
    /// of the scene too.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Returns the same object, so a hidden object can be assigned in one expression.
    /// </summary>
    public static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

    /// <summary>A scene object holding the script, an AudioSource, a SpriteRenderer, an Animator and any others named.</summary>
    public static T Script<T>(string name, params Type[] others) where T : Component
    {
        return Fill<T>(Obj(name, typeof(AudioSource), typeof(SpriteRenderer), typeof(Animator)), others);
    }

    /// <summary>The same as a prefab with a box collider, kept out of the scene.</summary>
    public static T Prefab<T>(string name, params Type[] others) where T : Component
    {
        return Fill<T>(Host.Prefab(name, typeof(AudioSource), typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D)), others);
    }

    /// <summary>
    /// The other components are added before the script, so they exist when it is attached; the
    /// script is returned, not the object.
    /// </summary>
    static T Fill<T>(GameObject g, Type[] others) where T : Component
    {
        foreach (Type t in others) g.AddComponent(t);
        return (T)g.AddComponent(typeof(T));
    }

    /// <summary>
    /// The script goes on after the Text and is not returned; reach it through GetComponent.
    /// </summary>
    public static Text Label(string name, Type script = null)
    {
        GameObject g = Obj(name, typeof(Text));
        if (script != null) g.AddComponent(script);
        return g.GetComponent<Text>();
    }

    /// <summary>
    /// Names carry the index: Row(4, "Button") gives Button0 to Button3. A count of zero gives an
    /// empty array; a negative count throws.
    /// </summary>
    public static GameObject[] Row(int count, string name, params Type[] components)
    {
        var row = new GameObject[count];
        for (int i = 0; i < count; i++) row[i] = Obj(name + i, components);
        return row;
    }

    static SoundManager Music()
    {
        var sound = Script<SoundManager>("SoundManager");
        // Every track is its own blank clip, so no two fields share a reference.
        sound.TitleTrack = new AudioClip(); sound.QuietTrack = new AudioClip(); sound.IntenseTrack = new AudioClip();
        sound.DeathTrack = new AudioClip(); sound.gameOverTrack = new AudioClip();
        return sound;
    }

    /// <summary>The two option sliders, hidden, and the SettingManager that reads them.</summary>
    static GameObject[] Options()
    {
        // sliders[0] is music and sliders[1] is sound effects. The same array is handed back as
        // optionButtons, so the menu shows and hides exactly the sliders the settings read.
        GameObject[] sliders = Row(2, "Slider", typeof(Slider));
        var settings = Script<SettingManager>("SettingManager");
        settings.musicSlider = Hidden(sliders[0]).GetComponent<Slider>();
        settings.sfxSlider = Hidden(sliders[1]).GetComponent<Slider>();
        return sliders;
    }

    static void BuildMainMenu()
    {
        SoundManager sound = Music();
        var save = Script<PlayerSave>("PlayerSave");
        var menu = Script<MainMenu>("Menu");
        menu.isMainMenu = true;
        menu.main = Level;
        menu.mainMenu = Menu;
        menu.sound = sound;
        menu.playerSave = save;
        menu.click = new AudioClip();
        menu.title = Obj("Title");
        menu.buttons = Row(4, "Button", typeof(Button));
        // The load button is the second of the four menu buttons, the same object rather than a
        // separate one.
        menu.load = menu.buttons[1];
        menu.NewGame = Hidden(Obj("Start"));
        menu.optionButtons = Options();
        var stats = Script<loadStats>("LoadPage");
        stats.Level = Label("Level"); stats.DungeonsComplete = Label("Dungeons"); stats.Health = Label("Health");
        stats.Arrows = Label("Arrows"); stats.Coins = Label("Coins"); stats.Keys = Label("Keys");
        menu.loadPage = Hidden(stats.gameObject);
    }

    static void BuildLevel()
    {
        // Built only so the scene has a SoundManager; the reference is not kept.
        Music();
        var map = Script<MapGenerator>("MapGenerator");
        map.roomPrefabs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Each room prefab gets its own seven blank sprites, none shared between rooms.
            map.roomPrefabs[i] = Host.Prefab("Room", typeof(SpriteRenderer), typeof(RoomColor));
            map.roomPrefabs[i].GetComponent<RoomColor>().spriteColor = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        }
        // Sixteen slots, all left null here.
        map.roomSpawned = new GameObject[16];
        map.RoomGen = Host.Prefab("RoomGen");
        map.shop = Host.Prefab("Shop");
        map.NPC = Obj("NPC");

        var chest = Prefab<Chest>("Chest");
        // The spawner and tip are children of the chest prefab, so they stay out of the scene with
        // it.
        chest.spawner = Child(chest.gameObject, "Spawner");
        chest.toolTip = Hidden(Child(chest.gameObject, "Tip"));
        chest.potion = new[] { Prefab<Potion>("Potion").gameObject };
        // Set on the prefab itself.
        chest.potion[0].GetComponent<Potion>().SpeedPotion = true;
        map.chest = chest.gameObject;

        var exit = Prefab<NextLevel>("Exit");
        exit.MainLevel = Level;
        exit.bossLevel = "Boss";
        exit.cover = Hidden(Child(exit.gameObject, "Cover"));
        exit.npc = Child(exit.gameObject, "NPC");
        map.Exit = exit.gameObject;

        var generator = Script<PlayerGenerator>("PlayerGenerator");
        generator.player = Player();
        generator.coinNum = Label("CoinText", typeof(CoinCollect));
        generator.arrowNum = Label("ArrowText", typeof(ArrowText));
        generator.keyNum = Label("KeyText", typeof(KeyCollect));
        generator.levelTrans = Label("Banner");
        generator.fade = Obj("Fade", typeof(Image)).GetComponent<Image>();
        generator.gameOver = Hidden(Obj("GameOver"));

        var pause = Script<PauseMenu>("PauseMenu");
        pause.canvas = Hidden(Obj("PauseCanvas"));
        pause.mainMenu = Menu;
        pause.click = new AudioClip();
        // Plain objects with no Button component, unlike the main menu row.
        pause.buttons = Row(3, "PauseButton");
        // A second call, so this scene has its own sliders and SettingManager.
        pause.optionButtons = Options();
    }

    /// <summary>The player prefab, wired as PlayerTopDownController and PlayerStats expect.</summary>
    public static GameObject Player()
    {
        // Rigidbody2D and PlayerStats go on before the controller, all on one object.
        var move = Prefab<PlayerTopDownController>("Player", typeof(Rigidbody2D), typeof(PlayerStats));
        GameObject player = move.gameObject;
        player.tag = "Player";
        move.hitRange = Child(player, "HitRange");
        move.emitter = Child(player, "Emitter");
        move.arrow = Host.Prefab("Arrow", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Despawn));
        move.arrow.tag = "Attack";
        move.arrowClone = new GameObject[10];
        var stats = player.GetComponent<PlayerStats>();
        stats.deadPlayer = Hidden(Child(player, "DeadPlayer"));
        // This child has an Animator of its own, apart from the player's.
        stats.deathTransition = Child(player, "DeathTransition", typeof(Animator));
        stats.GameOver = "GameOver";
        stats.MainMenu = Menu;
        return player;
    }
}
