/*
 * Builds boards of baseGrid cells from prefabs. createFriendly lays out an integer map through
 * CreateMeshOnMap and CreateGridInList, where each code picks a prefab and its flags. createShop
 * and createSpec fill rectangular rows into m_grids through CreateMesh and CreateGrid.
 * createSpecial places fixed special tiles. Flags are written to the source prefab before
 * Instantiate so clones inherit them, and the gridEvent chosen before a build runs on each new
 * cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Unity.Jobs;
using System.Linq;

[System.Serializable]
public class mapData
{
    public int[,] mainMap;
    public Vector3 shopStartPosition;

    public mapData(int[,]  mainMap, Vector3 shopStartPosition)
    {
        this.mainMap = mainMap;
        this.shopStartPosition = shopStartPosition;
    }
}

public class gridMeshCreate : MonoBehaviour
{
    /// <summary>
    /// createFriendly maps map.GetLength(1) to widght (columns) and GetLength(0) to height (rows).
    /// </summary>
    [System.Serializable]
    public class MeshRange
    {
        public int widght;
        public int height;
        public MeshRange(int widght, int height)
        {
            this.widght = widght;
            this.height = height;
        }
    }

    /// <summary>
    /// Each value is the world position of a board's first cell. Later cells step from it by the
    /// cell's width and height.
    /// </summary>
    private Vector3 friendlyStartPos = new Vector3(-19.25f, -7.0f, -0.1f);
    private Vector3 enemyStartPos = new Vector3(1.75f, -7.0f, -0.1f);
    private Vector3 shopStartPos = new Vector3(-8.75f, 13, -0.1f);
    private Vector3 specStartPos = new Vector3(-15.75f, -13.5f, -0.1f);

    public MeshRange meshRange;
    public Vector3 startPos;
    public Transform parentTran;
    public GameObject homeGrid;
    public GameObject entrance;
    public GameObject gridPre;
    public GameObject shopGrid;
    public GameObject[] specialGrids;
    public Color OrinalColor;


    /// <summary>
    /// In CreateMesh, the first index steps in x and the second in y. CreateMeshOnMap allocates it
    /// but fills mapGrids instead.
    /// </summary>
    private baseGrid[,] m_grids;

    /// <summary>
    /// Indexed [row][column], with row as y. Each row list exists before its cells are added.
    /// </summary>
    List<List<baseGrid>> mapGrids = new List<List<baseGrid>>();
    public List<baseGrid> friendlyMapGrids = new List<baseGrid>();
    public List<baseGrid> allHomeGrids = new List<baseGrid>();
    public List<GameObject> entrances = new List<GameObject>();

    List<baseGrid> enemyMapGrids = new List<baseGrid>();

    public baseGrid[,] MeshGridData { get { return m_grids; } }
    public Action<baseGrid> gridEvent;

    private void Start()
    {
        OrinalColor = gridPre.GetComponent<Renderer>().sharedMaterial.GetColor("_Color");
    }

    /// <summary>
    /// The map is read as [row, column] and must cover mesh.height × mesh.widght. The lists are
    /// replaced, not cleared, so old cells stay in the scene.
    /// </summary>
    public void CreateMeshOnMap(GameObject grid, Vector3 desiredStartPos, bool isValid, MeshRange mesh, int[,] map)
    {
        startPos = desiredStartPos;
        // A zero size returns before the lists reset, leaving the previous board's lists.
        if (mesh.widght == 0 || mesh.height == 0)
        {
            return;
        }

        m_grids = (new baseGrid[mesh.widght, mesh.height]);
        mapGrids = (new List<List<baseGrid>>());
        friendlyMapGrids = new List<baseGrid>();
        allHomeGrids = new List<baseGrid>();
        entrances = new List<GameObject>();

        for (int i = 0; i < mesh.height; i++)
        {
            mapGrids.Add(new List<baseGrid>());
            for (int j = 0; j < mesh.widght; j++) 
            {
                // This writes x and y on the source prefab only; CreateGridInList sets them on each
                // clone, home and entrance cells too.
                grid.GetComponent<baseGrid>().y = i;
                grid.GetComponent<baseGrid>().x = j;
                CreateGridInList(i, j, isValid, map[i, j]);
                
            }
        }
    }

    public void CreateMesh(GameObject grid, Vector3 desiredStartPos, int height, int widght, bool isValid)
    {
        startPos = desiredStartPos;
        if (widght == 0 || height == 0)
        {
            return;
        }
        // The array is [widght, height] although the parameters arrive as height, widght.
        m_grids = new baseGrid[widght, height];

        for (int i = 0; i < widght; i++)
        {
            for (int j = 0; j < height; j++)
            {
                CreateGrid(i, j, isValid, grid, true); 
            }
        }
    }

    public void CreateGrid(int row, int column, bool isValid, GameObject g, Boolean isSpecial=false) {
        // The flag goes onto gridPre, so it reaches clones only when g is gridPre, as in
        // createSpec.
        gridPre.GetComponent<baseGrid>().isValidGrid = isValid;
        GameObject cellObject = Instantiate(g, parentTran);
        baseGrid cell = cellObject.GetComponent<baseGrid>();
        // For example, with startPos.x = -15.75, a width of 3.5 and row 2, posX is -8.75.
        float posX = startPos.x + cell.gridWidght * row;
        float posY = startPos.y + cell.girdHeight * column;
        cellObject.transform.position = new Vector3(posX, posY, startPos.z);
        m_grids[row, column] = cell;
        cell.isSpecialGrid = isSpecial;
        gridEvent?.Invoke(cell);

    }
    /// <summary>
    /// Codes: -1 is home, -10 to -13 are entrances moving right, up, left or down, 0 is a
    /// non-friendly plain cell, and 2, 3 and 4 add water, holy and lava. Codes -9 to -2 become
    /// plain friendly cells but are not added to friendlyMapGrids.
    /// </summary>
    public void CreateGridInList(int row, int column, bool isValid, int type) {
        GameObject grid_prefab;

        if (type == -1)
        {
            grid_prefab = homeGrid;
            grid_prefab.GetComponent<baseGrid>().isValidGrid = false;
            grid_prefab.GetComponent<baseGrid>().isFriendlyGrid = false;
        } else if (type <= -10) {
            grid_prefab = entrance;
            grid_prefab.GetComponent<baseGrid>().isValidGrid = false;
            grid_prefab.GetComponent<baseGrid>().isFriendlyGrid = false;

            if (type == -10) { grid_prefab.GetComponent<entranceManager>().movingDirection = new Vector3(1.0f, 0.0f, 0.0f); }
            if (type == -11) { grid_prefab.GetComponent<entranceManager>().movingDirection = new Vector3(0.0f, 1.0f, 0.0f); }
            if (type == -12) { grid_prefab.GetComponent<entranceManager>().movingDirection = new Vector3(-1.0f, 0.0f, 0.0f); }
            if (type == -13) { grid_prefab.GetComponent<entranceManager>().movingDirection = new Vector3(0.0f, -1.0f, 0.0f); }

        }
        else {

            grid_prefab = gridPre;
            grid_prefab.GetComponent<baseGrid>().isValidGrid = isValid;
            grid_prefab.GetComponent<baseGrid>().isFriendlyGrid = type != 0;
        }
        // Reset here because CreateSpecialGrid leaves gridPre marked special.
        grid_prefab.GetComponent<baseGrid>().isSpecialGrid = false;


        GameObject cellObject = Instantiate(grid_prefab, parentTran);
        baseGrid cell = cellObject.GetComponent<baseGrid>();
        cell.x = column;
        cell.y = row;
        float posX = startPos.x + cell.gridWidght * column;
        float posY = startPos.y + cell.girdHeight * row;
        float posZ = startPos.z;
        // Entrances sit at z = -0.3, apart from the board's z.
        if (type <= -10) { posZ = -0.3f; }
        cellObject.transform.position = new Vector3(posX, posY, posZ);
        mapGrids[row].Add(cell);
        if (type > 0) { friendlyMapGrids.Add(cell); }
        if (type == -1) { allHomeGrids.Add(cell); }
        if (type <= -10) { entrances.Add(cell.gameObject); }
        // Set after Instantiate but before the clone's Start runs, so Start's terrain tint picks
        // it up.
        if (type == 2) { cell.specialGridType = specialGridType.water; }
        if (type == 3) { cell.specialGridType = specialGridType.holy; }
        if (type == 4) { cell.specialGridType = specialGridType.lava; }
        gridEvent?.Invoke(cell);
    }

    /// <summary>
    /// Flags are written to gridPre, not g. The cell is placed at an absolute position and kept in
    /// no collection.
    /// </summary>
    public baseGrid CreateSpecialGrid(Vector3 place, bool isValid, GameObject g)
    {
        gridPre.GetComponent<baseGrid>().isValidGrid = isValid;
        gridPre.GetComponent<baseGrid>().isSpecialGrid = true;

        GameObject cellObject = Instantiate(g, parentTran);
        baseGrid cell = cellObject.GetComponent<baseGrid>();
        cellObject.transform.position = place;
        return cell;
    }

    /// <summary>
    /// Only cells in m_grids are destroyed. The list-based boards are untouched.
    /// </summary>
    public void ClearMesh() {
        if (m_grids == null || m_grids.Length == 0) { return; }
        foreach (baseGrid grid in m_grids )
        {
            if (grid != null) { Destroy(grid.gameObject); }
        }
        Array.Clear(m_grids, 0, m_grids.Length);
    }

    

    public List<List<baseGrid>> createFriendly(int[,] map)
    {
        gridEvent = FriendlyGridEvent;
        CreateMeshOnMap(gridPre, friendlyStartPos, true, new MeshRange(map.GetLength(1), map.GetLength(0)), map);
        // For each i from -2 to 4 except -1, one random friendly cell gets mine i when
        // miningAbility exceeds i. Ability 1 places mines -2 and 0. Picks can repeat, and a later
        // one then overwrites. friendlyMapGrids must be non-empty.
        for (int i = -2; i < 5; i++)
        {
            if (i != -1 && playerManager.miningAbility > i)
            {
                friendlyMapGrids[UnityEngine.Random.Range(0, friendlyMapGrids.Count)].GetComponent<baseGrid>().mineType = i;
            }
        }

        return mapGrids;
    }

   

    public baseGrid[,] createShop(Vector3 shopStartPosition)
    {
        gridEvent = EnemyGridEvent;
        // Six cells in a single row starting at the passed position.
        CreateMesh(shopGrid, shopStartPosition, 1, 6, false);
        return MeshGridData;
    }

    public baseGrid[,] createSpec(int rows = 1)
    {
        gridEvent = EnemyGridEvent;
        // Rows of ten. Each extra row moves the start 3.5 down, so rows = 2 starts at y = -17.
        CreateMesh(gridPre, specStartPos-(new Vector3(0.0f, 3.5f, 0.0f)*(rows-1)), rows, 10, false);
        return MeshGridData;
    }

    public List<baseGrid> createSpecial(Vector3 shopPrefix)
    {
        List<baseGrid> specs = new List<baseGrid>();

        // The first three tiles shift with shopPrefix. Prefabs 3 and 4 each fill three fixed slots
        // and 5 fills one, so specialGrids needs six entries.
        specs.Add(CreateSpecialGrid(new Vector3(15.75f, 13, -0.1f) + shopPrefix, false, specialGrids[0]));
        specs.Add(CreateSpecialGrid(new Vector3(-19.25f, 13, -0.1f) + shopPrefix, false, specialGrids[1]));
        specs.Add(CreateSpecialGrid(new Vector3(-15.75f, 13, -0.1f) + shopPrefix, false, specialGrids[2]));
        specs.Add(CreateSpecialGrid(new Vector3(-31.5f, 4.5f, -0.1f), false, specialGrids[3]));
        specs.Add(CreateSpecialGrid(new Vector3(-28.0f, 4.5f, -0.1f), false, specialGrids[3]));
        specs.Add(CreateSpecialGrid(new Vector3(-24.5f, 4.5f, -0.1f), false, specialGrids[3]));
        specs.Add(CreateSpecialGrid(new Vector3(-31.5f, -4.5f, -0.1f), false, specialGrids[4]));
        specs.Add(CreateSpecialGrid(new Vector3(-28.0f, -4.5f, -0.1f), false, specialGrids[4]));
        specs.Add(CreateSpecialGrid(new Vector3(-24.5f, -4.5f, -0.1f), false, specialGrids[4]));
        specs.Add(CreateSpecialGrid(new Vector3(-28.0f, 0.0f, -0.1f), false, specialGrids[5]));
        return specs;
    }

    void FriendlyGridEvent(baseGrid grid)
    {
        // Friendly cells are white and not hindered, so their OnClick marks them blue. These
        // callbacks change the color field, not the material.
        bool enemyMap = false;
        grid.color = enemyMap ? Color.red : Color.white;
        grid.isHinder = enemyMap;

        grid.OnClick = () =>
        {
            if (!grid.isHinder){
                grid.color = Color.blue;
            }
        };
        grid.OnHover = () => {
            // Hover records this cell's current material color in the shared OrinalColor.
            OrinalColor = grid.GetComponent<Renderer>().material.color;
            grid.color = Color.yellow;
        };

    
    grid.OnExit = () =>
        {
        };
    }

    void EnemyGridEvent(baseGrid grid)
    {
        // isHinder is true, so OnClick on these cells leaves the color unchanged.
        bool enemyMap = true;
        grid.color = enemyMap ? Color.red : Color.white;
        grid.isHinder = enemyMap;

        grid.OnClick = () =>
        {
            if (!grid.isHinder)
            {
                grid.color = Color.blue;
            }
        };
        grid.OnHover = () => {
            OrinalColor = grid.GetComponent<Renderer>().material.color;
            grid.color = Color.yellow;
        };


        grid.OnExit = () =>
        {
        };
    }




}
