using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, in build order, and its prefabs, built in code as Unity would load them from
/// the scene files: objects first, serialized fields set, then Awake.
/// </summary>
public static class Scenes
{
    private const int GroundLayer = 6;

    /// <summary>
    /// Forgets everything, registers the scenes and the SoundBank resource, and loads the Menu.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Resources.Add("SoundBank", SoundBankPrefab());
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Level", Level);
        Engine.AddScene("Epilogue", Epilogue);
        Engine.Load(0);
    }

    /// <summary>
    /// Sets a serialized field, as Unity's loader does.
    /// </summary>
    private static T Set<T>(this T component, string field, object value) where T : Component
    {
        FieldInfo info = null;
        for (var type = component.GetType(); info == null; type = type.BaseType)
        {
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        info.SetValue(component, value);
        return component;
    }

    private static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
        }
        gameObject.transform.position = position;
        return gameObject;
    }

    private static CanvasGroup Group(GameObject gameObject)
    {
        var group = gameObject.AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = group.blocksRaycasts = false;
        return group;
    }

    private static Image Panel(string name, float alpha)
    {
        var image = Make(name, Vector3.zero).AddComponent<Image>();
        image.color = new Color(0, 0, 0, alpha);
        return image;
    }

    private static GameObject SoundBankPrefab()
    {
        var prefab = Engine.Prefab("SoundBank");
        var bank = prefab.AddComponent<SoundBank>();
        string[] clips = { "wind", "menu music", "game music", "goku", "death", "background", "grab", "boing", "beer win", "boom", "zanahoria", "dorralio" };
        bank.Sfx = Array.ConvertAll(clips, clip => AudioClip.Create(clip, 44100, 1, 44100, false));
        bank.sfxMixer = new AudioMixerGroup { name = "sfx" };
        return prefab;
    }

    private static void Menu()
    {
        var splashObject = Make("Splash", Vector3.zero);
        var splash = splashObject.AddComponent<FadeInMENU>().Set("canvasGroup", Group(splashObject));
        splash.waitTime = splash.fadeInTime = splash.fadeOutTime = 0.5f;
        splash.pickle = splash.DORRALIO = true;
        splash.secondWaitTime = 2;
        var menu = Make("Menu", Vector3.zero);
        var fade = menu.AddComponent<FadeInMENU>().Set("canvasGroup", Group(menu));
        fade.waitTime = 3;
        fade.fadeInTime = 1;
        fade.isMenu = true;
        fade.startMusic = true;
        fade.menu = Make("Buttons", Vector3.zero, menu);
        fade.menu.SetActive(false);
        menu.AddComponent<MainMenu>();
        menu.AddComponent<SoundSlider>().mixer = new AudioMixer { name = "Mixer" };
        Make("Pickle", Vector3.zero).AddComponent<pickleLerp>().endPosition = new Vector3(0, -2, 0);
    }

    private static void Level()
    {
        var ground = Make("Ground", new Vector3(0, -0.5f, 10));
        ground.transform.localScale = new Vector3(20, 1, 40);
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider>();
        LayerMask groundMask = 1 << GroundLayer;

        var camera = Make("Main Camera", new Vector3(0, 4, -8));
        camera.transform.rotation = Quaternion.Euler(20, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        var player = Make("Player", new Vector3(0, 0.5f, 0));
        var model = Make("Model", new Vector3(0, 0.5f, 0), player);
        var checker = Make("GroundChecker", new Vector3(0, 0.1f, 0), player);
        var hat = Make("Hat", new Vector3(0, 1.1f, 0), player);
        var prompt = Make("Prompt", new Vector3(0, 2, 0), player);
        prompt.SetActive(false);
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<InteractSystem>().Set("hatIngredientTransform", hat.transform);
        player.AddComponent<PlayerController>().Set("movementSpeed", 0.1f).Set("animator", model.AddComponent<Animator>())
            .Set("groundChecker", checker.transform).Set("groundMask", groundMask);
        player.AddComponent<BillboardFX>().Set("camTransform", camera.transform).Set("canvas", prompt.AddComponent<Canvas>());
        player.AddComponent<RespawnSystem>().Set("groundMask", groundMask).Set("_timeToCheck", 0.5f).Set("negativeHeight", 10f);

        var mushroom = Engine.Prefab("Mushroom");
        mushroom.AddComponent<Mushroom>().Set("jumpForce", 6f).Set("forwardToUp", 0.7f)
            .Set("inHatPrefab", Engine.Prefab("MushroomInHat")).Set("mesh", Make("Mesh", Vector3.zero, mushroom));
        var carrot = Engine.Prefab("Carrot");
        carrot.AddComponent<SphereCollider>().isTrigger = true;
        carrot.AddComponent<Carrot>().Set("ceilDistance", 5f).Set("ascendDuration", 1f).Set("inHatPrefab", Engine.Prefab("CarrotInHat"))
            .Set("particles", Engine.Prefab("CarrotParticles")).Set("ceilParticles", Engine.Prefab("CeilingParticles"));
        var tomato = Engine.Prefab("Tomato");
        tomato.AddComponent<Rigidbody>().useGravity = false;
        tomato.AddComponent<SphereCollider>().radius = 0.25f;
        tomato.AddComponent<Tomato>().Set("throwSpeed", 10f).Set("mesh", Make("Mesh", Vector3.zero, tomato)).Set("destroyTime", 2f)
            .Set("inHatPrefab", Engine.Prefab("TomatoInHat")).Set("explosionParticles", Engine.Prefab("Explosion"));

        Spawn("MushroomSpawn", new Vector3(3, 0.5f, 0), mushroom.GetComponent<Ingredient>());
        Spawn("TomatoSpawn", new Vector3(-3, 0.5f, 0), tomato.GetComponent<Ingredient>());
        var ceiling = Make("Ceiling", new Vector3(0, 4, 6));
        ceiling.transform.localScale = new Vector3(4, 1, 4);
        ceiling.AddComponent<BoxCollider>();
        ceiling.AddComponent<CeilingBlock>();
        Spawn("CarrotSpawn", new Vector3(0, 0.5f, 6), carrot.GetComponent<Ingredient>());
        var wall = Make("Wall", new Vector3(-3, 0.5f, 5));
        wall.AddComponent<BoxCollider>();
        wall.AddComponent<BreakableBlock>();

        var fade = Panel("Fade", 1);
        var beer = Make("Beer", new Vector3(0, 0.5f, 12));
        Trigger(beer);
        beer.AddComponent<BeerCollectable>().Set("fadePanel", fade).Set("fadeDuration", 1f)
            .Set("tpParticles", Engine.Prefab("TeleportParticles")).Set("endParticles", Engine.Prefab("EndParticles"));
        var hint = Make("Hint", Vector3.zero);
        Group(hint);
        hint.AddComponent<InitText>();
        Make("Music", Vector3.zero).AddComponent<Music>();
        Make("Wind", Vector3.zero).AddComponent<windSound>();
        Make("Sun", new Vector3(0, 20, 0)).AddComponent<RotateZAxis>();
        Make("Soundtrack", Vector3.zero).AddComponent<SoundtrackManager>();
    }

    private static void Trigger(GameObject gameObject)
    {
        var sphere = gameObject.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 1;
    }

    private static void Spawn(string name, Vector3 position, Ingredient ingredient)
    {
        var spawn = Make(name, position);
        Trigger(spawn);
        spawn.AddComponent<IngredientSpawn>().Set("_ingredient", ingredient).Set("leaves", Make("Leaves", position, spawn));
    }

    private static void Epilogue()
    {
        var panel = Panel("Panel", 1);
        panel.gameObject.AddComponent<EpilogueController>().Set("panel", panel).Set("endPanel", Panel("EndPanel", 0));
    }
}
