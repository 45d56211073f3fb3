using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what Unity's scene load does for the level: builds its objects and prefabs, sets their
/// fields as the Inspector would, then activates them, the canvases before the LevelManager, so
/// that each Awake finds its fields in place.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The layer that cells steer around (Cell.obstacle).
    /// </summary>
    public const int ObstacleLayer = 8;

    public static LevelManager Load(int seed)
    {
        Host.Clear();
        Font font = new Font("Placeholder");

        GameObject cameraObject = Inactive("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -20);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraMovement>();

        GameObject mapObject = Inactive("Map");
        MakeMap makeMap = mapObject.AddComponent<MakeMap>();
        mapObject.AddComponent<MeshFilter>();
        mapObject.AddComponent<MeshRenderer>();
        mapObject.AddComponent<MeshCollider>();

        GameObject fogObject = Inactive("Fog");
        fogObject.AddComponent<MeshRenderer>();
        MyFogOfWar fog = fogObject.AddComponent<MyFogOfWar>();
        fog.makeMap = makeMap;
        using (StreamReader source = new StreamReader(typeof(Scene).Assembly.GetManifestResourceStream("HoleFog.compute")))
        {
            fog.fogCS = new ComputeShader(source.ReadToEnd());
        }

        GameObject hudObject = Canvas("HUD");
        DrawHUD drawHUD = hudObject.AddComponent<DrawHUD>();
        drawHUD.font = font;
        drawHUD.resources = new string[0];

        GameObject songsObject = Inactive("Songs");
        SongList songList = songsObject.AddComponent<SongList>();
        songList.Songs = new[] { Song("Petri Waltz"), Song("Mitosis"), Song("Agar Blues") };
        songsObject.AddComponent<AudioSource>();

        GameObject menuObject = Canvas("Menu");
        CanvasGroup group = menuObject.AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = false;
        Menu menu = menuObject.AddComponent<Menu>();
        menu.font = font;
        menu.songList = songList;
        menu.dropDownPrefab = Host.Prefab("Dropdown");
        menu.dropDownPrefab.AddComponent<Image>();
        menu.dropDownPrefab.AddComponent<Dropdown>();
        drawHUD.menu = menu;

        GameObject spawnerObject = Inactive("Spawner");
        SpawnNewUnit spawner = spawnerObject.AddComponent<SpawnNewUnit>();
        GameObject cellPrefab = Host.Prefab("Cell");
        cellPrefab.AddComponent<Cell>().obstacle = 1 << ObstacleLayer;
        cellPrefab.AddComponent<MeshFilter>();
        cellPrefab.AddComponent<MeshRenderer>();
        cellPrefab.AddComponent<CircleCollider2D>().radius = 0.5f;
        cellPrefab.AddComponent<Rigidbody2D>();
        spawner.cellPrefabs = new[] { cellPrefab };
        spawner.nutrientPrefabs = new[] { Nutrient("Nutrient"), Nutrient("Remains") };

        GameObject levelObject = Inactive("LevelManager");
        LevelManager levelManager = levelObject.AddComponent<LevelManager>();
        levelManager.makeMap = makeMap;
        levelManager.spawner = spawner;
        levelManager.drawHUD = drawHUD;
        levelManager.fOW = fog;
        levelManager.selectionCirclePrefab = Host.Prefab("Selection Circle");
        levelManager.selectionCirclePrefab.AddComponent<MeshRenderer>();
        levelManager.seed = seed;
        menu.levelManager = levelManager;

        foreach (GameObject go in new[] { cameraObject, mapObject, fogObject, hudObject, songsObject, menuObject, spawnerObject, levelObject })
        {
            go.SetActive(true);
        }
        return levelManager;
    }

    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Canvas(string name)
    {
        GameObject go = Inactive(name);
        go.layer = LayerMask.NameToLayer("UI");
        go.AddComponent<Canvas>();
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        return go;
    }

    private static GameObject Nutrient(string name)
    {
        GameObject go = Host.Prefab(name);
        go.AddComponent<Nutrient>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<CircleCollider2D>();
        return go;
    }

    /// <summary>
    /// A blank placeholder: one second of silence.
    /// </summary>
    private static AudioClip Song(string name)
    {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }
}
