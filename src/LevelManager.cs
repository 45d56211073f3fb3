/*
 * Builds a level as soon as the scene object wakes: it seeds the random generator, sizes the HUD
 * to the faction count, adds a Units registry to this object and fills it with faction cells,
 * neutral food cells and one hunter placed at random inside the map bounds. The inspector
 * references (makeMap, spawner, drawHUD, fOW, selectionCirclePrefab) must be set before Awake,
 * because SpawnLevel uses them at once. The same Units instance is then handed to the command
 * component, the HUD and the fog of war.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public Units units;
    public MakeMap makeMap;
    public SpawnNewUnit spawner;
    public IssueCommand command;
    public DrawHUD drawHUD;
    public MyFogOfWar fOW;
    public GameObject selectionCirclePrefab;
    public int seed;
    public int factions = 5; // Includes 0th which is the neutral faction
    public int playerFaction = 1;
    public int maxCellsOnSpawn = 5;
    public int minCellsOnSpawn = 3;
    private void Awake()
    {
        // One slot is added before anything uses the count, so the default 5 becomes 6 and the
        // arrays and loops below cover indices 0 to 5.
        factions++;
        // A seed of 0 leaves the generator unseeded, so each run places cells differently; any
        // other value repeats the same layout.
        if (seed != 0)
            Random.InitState(seed);
        SpawnLevel();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SpawnLevel()
    {
        // The HUD arrays are sized from factions first, before any cell is registered.
        InitHUD();
        // A new Units component is added on every call, so calling SpawnLevel again adds a second
        // registry rather than reusing the first.
        units = gameObject.AddComponent<Units>();
        units.SetFactions(factions);
        units.map = makeMap;
        units.spawner = spawner;
        units.drawHUD = drawHUD;

        for (int faction = 1; faction < factions; faction++) //skip neutral faction, "0"
        {
            // One circle texture is made per faction and shared by all of that faction's cells.
            Texture2D tex = CellSkinGenerator.FilledCircle(32);
            for (int i = 0; i < 5 ; i++)
            {
                // Other factions get five cells each; the player faction stops after its first
                // one.
                if (faction == playerFaction && i > 0)
                    break;
                // Prefabs wrap around when there are fewer prefabs than factions, e.g. with 3
                // prefabs faction 4 uses (4 - 1) % 3 = 0, the same prefab used for food.
                GameObject go = spawner.SpawnCellPrefab((faction - 1) % spawner.cellPrefabs.Length);
                Cell cell = go.GetComponent<Cell>();
                units.AddCell(cell, faction);
                // mapWidth and mapHeight are ints, so this uses the integer Random.Range with an
                // exclusive top: a 128-wide map gives x from -64 to 63.
                Vector3 randPos = new Vector3(Random.Range(-makeMap.mapWidth / 2, makeMap.mapWidth / 2), Random.Range(-makeMap.mapHeight / 2, makeMap.mapHeight / 2), 0);
                go.transform.position = randPos;
                if (faction == playerFaction)
                {
                    // Both the camera script's stored position and the camera transform are moved
                    // onto the player's cell, at z -20.
                    Camera.main.gameObject.GetComponent<CameraMovement>().SetCurrPosition(new Vector3(go.transform.position.x, go.transform.position.y, -20));
                }
                if (faction == playerFaction)
                {
                    Camera.main.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -20);

                }

                cell.id = faction;
                cell.units = units;
                cell.idleMovement = true;
                cell.replicate = true;

                TextureExtensions.SetImageAsTexture(go.GetComponent<Renderer>(), tex);

                if (faction == playerFaction)
                {
                    // Only the player's starting cell gets attackNeutral here.
                    cell.attackNeutral = true;
                }
            }
        }

        // The command component and the fog of war are wired after the cells exist, so they
        // receive an already filled registry.
        InstantiateCommand();
        Populate();//Populate with food
        fOW.units = units;
    }
    public void Restart()
    {
        // Only the registry is cleared; the level is not spawned again here.
        units.Clear();
    }

    public void InstantiateCommand()
    {
        GUIutils.Tex();
        // An IssueCommand already on this object is reused; one is added only if none exists.
        command = gameObject.GetComponent<IssueCommand>();
        if (command == null)
        {
            command = gameObject.AddComponent<IssueCommand>();
        }
        command.faction = playerFaction;
        command.units = units;
        command.selectionCirclePrefab = selectionCirclePrefab;
        command.drawHUD = drawHUD;
        // The HUD and the command component are linked both ways.
        drawHUD.ic = command;
    }
    public void Populate()
    {
        // Integer Random.Range excludes its top, so the defaults 3 and 5 give 3 or 4 food cells.
        int num = Random.Range(minCellsOnSpawn, maxCellsOnSpawn);
        for (int i = 0; i < num; i++)
        {
            GameObject go = spawner.SpawnCellPrefab(0);
            Cell cell = go.GetComponent<Cell>();
            units.AddCell(cell, 0);

            cell.id = 0;
            cell.growth = -50f;
            cell.speed = 0.5f;
            cell.units = units;
            cell.idleMovement = true;
            cell.replicate = false;
            // Integer division: 5 / 3 and 5 / 4 both give a radius of 1.
            cell.radius = maxCellsOnSpawn / num;

            TextureExtensions.SetImageAsTexture(go.GetComponent<Renderer>(), CellSkinGenerator.FilledCircle(32));

            // The position range is inset by the radius so the cell's centre stays at least that
            // far from each map edge.
            Vector3 randPos = new Vector3(Random.Range(-makeMap.mapWidth / 2 + cell.radius, makeMap.mapWidth / 2 - cell.radius), Random.Range(-makeMap.mapHeight / 2 + cell.radius, makeMap.mapHeight / 2 - cell.radius), 0);
            go.transform.position = randPos;
        }
        // The loop runs once, so one hunter is spawned with growth drawn between 300 and 600.
        for (int i = 0; i < 1; i++) SpawnHunter(300f, 600f);
    }
    public void SpawnHunter(float min, float max)
    {
        GameObject go = spawner.SpawnCellPrefab(0);
        Cell cell = go.GetComponent<Cell>();
        // The hunter takes id -1 and is registered without a faction argument, unlike food cells,
        // which are added to faction 0.
        cell.id = -1;
        cell.units = units;
        units.AddCell(cell);
        cell.attackNeutral = true;
        cell.idleMovement = true;
        cell.replicate = false;
        cell.growth = Random.Range(min, max);
        TextureExtensions.SetImageAsTexture(go.GetComponent<Renderer>(), CellSkinGenerator.FilledCircle(32));
        // The inset uses the prefab's own radius, since it is not changed in this method.
        Vector3 pos = new Vector3(Random.Range(-makeMap.mapWidth / 2 + cell.radius, makeMap.mapWidth / 2 - cell.radius), Random.Range(-makeMap.mapHeight / 2 + cell.radius, makeMap.mapHeight / 2 - cell.radius), 0);
        go.transform.position = pos;
    }

    public void InitHUD()
    {
        // A freshly allocated array is never the same reference as amounts, so this block runs on
        // every call.
        if (drawHUD.amounts != new double[factions]){
            drawHUD.amounts = new double[factions];
            drawHUD.resources = new string[factions];
            drawHUD.resources[0] = "Neutral";
            for (int i = 1; i < factions; i++)
            {
                if (i == 1)
                {
                    // Index 1 is labelled Player whatever value playerFaction holds.
                    drawHUD.resources[1] = "Player";
                }
                else
                {
                    drawHUD.resources[i] = "Faction " + i;
                }
            }
            drawHUD.CreateHUD();
        }
    }
}
