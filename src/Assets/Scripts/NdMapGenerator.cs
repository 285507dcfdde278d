/*
 * Builds a randomized decoration layer for the play area when the scene starts, choosing a grass
 * or snow theme from NewGameButtons.map_type. Start first applies the theme visuals, then builds
 * the boundary walls and calls each scatter routine in a fixed order. Every routine rolls integer
 * coordinates with x in -200..199 and y in -80..79, re-rolls until it finds a cell not yet flagged
 * in the shared static Decorations grid, and then flags the cells it used. Because earlier
 * routines claim cells first, barrels, stones, mushrooms, torches and apples take priority over
 * the dense grass, ice and snowflake fill. A coroutine then keeps spawning one apple per interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NdMapGenerator : MonoBehaviour
{
    //Тут трохи відмінні координати, не трогати
    public static int[,] Decorations = new int[2005, 2005];
    /// <summary>
    /// Offset added to both coordinates before indexing Decorations, turning negative world
    /// positions into non-negative indices; for example x = -200 becomes index 800.
    /// </summary>
    public static int Dec_Eq = 1000;

    //Декорування
    public GameObject mushroom1;
    public GameObject mushroom2;
    public GameObject mushroom3;
    public GameObject mushroom4;
    public GameObject stone1;
    public GameObject stone2;
    public GameObject stone3;
    public GameObject stone4;
    public GameObject stone1_snow;
    public GameObject stone2_snow;
    public GameObject stone3_snow;
    public GameObject stone4_snow;
    public GameObject grass1;
    public GameObject grass2;
    public GameObject grass3;
    public GameObject grass4;
    public GameObject smallgrass1;
    public GameObject smallgrass2;
    public GameObject smallgrass3;
    public GameObject leaf1;
    public GameObject leaf2;
    public GameObject torch;
    public GameObject wall;
    public GameObject verticalwall;
    public GameObject player;
    public GameObject barrel;
    public GameObject barrel2;
    public GameObject apple;

    //Не зеленая тема
    public GameObject ice1;
    public GameObject ice2;
    public GameObject ice3;
    public GameObject snowflake1;
    public GameObject snowflake2;
    public GameObject snowflake3;
    public GameObject snowflake4;
    public GameObject snowflake5;

    //infoUpdate
    public GameObject map;
    public UnityEngine.Rendering.VolumeProfile shader_grass;
    public UnityEngine.Rendering.VolumeProfile shader_ice;
    public ParticleSystem snow_trail;
    public ParticleSystem Default_Particles;
    public ParticleSystem Snow_Particles;

    //Easter eggs
    public GameObject egg1;

     
    //Last coords - for mushroom unrepetable generation
    public int LastX;
    public int LastY;

    /// <summary>
    /// Most recent clone, kept in a field so the placing routine can pass it to RotateObj_Hor or
    /// RotateObj_Ver right after creating it.
    /// </summary>
    GameObject Ist;

    /// <summary>
    /// Order matters: the Decorations flags set by barrels, stones, mushrooms, torches and apples
    /// steer the later grass, leaves, ice and snowflake passes away from those cells. Walls are
    /// placed without flagging any cell.
    /// </summary>
    void Start()
    {
        Map_Updates();
        WallGenerate();

        BarrelGenerate();

        StoneGenerate();
        MushroomGenerate();
        TorchGenerate();
        AppleGenerate();

        // Grass, leaves and the egg appear only on theme 0, and ice and snowflakes only on theme
        // 1; any other map_type value skips both groups.
        if(NewGameButtons.map_type == 0)
            GrassGenerate(); 

        if(NewGameButtons.map_type == 0)
            LeavesGenerate();

        if(NewGameButtons.map_type == 0)
            EasterEggs();

        if (NewGameButtons.map_type == 1)
         IceGenerate();

        if (NewGameButtons.map_type == 1)
             SnowflakeGenerate();
        // Started last, so its first apple is placed after every static pass has flagged its
        // cells.
        StartCoroutine(Regenerate());

    }

    /// <summary>
    /// Theme 1 puts the ice profile on this object's Volume, turns the map sprite white, and
    /// enables the snow trail and snow particles. Every other value uses the grass profile, hides
    /// the four snow stone objects and enables the default particles. GetComponent is used, so this
    /// object needs a Volume and map needs a SpriteRenderer.
    /// </summary>
    void Map_Updates()
    {
        Debug.Log("Map: " + NewGameButtons.map_type);
        if(NewGameButtons.map_type == 1)
        {
            gameObject.GetComponent<UnityEngine.Rendering.Volume>().profile = shader_ice;
            map.GetComponent<SpriteRenderer>().color = Color.white;
            snow_trail.gameObject.SetActive(true);
            Snow_Particles.gameObject.SetActive(true);
        }
        else
        { 
            gameObject.GetComponent<UnityEngine.Rendering.Volume>().profile = shader_grass;
            stone1_snow.SetActive(false);
            stone2_snow.SetActive(false);
            stone3_snow.SetActive(false);
            stone4_snow.SetActive(false);
            Default_Particles.gameObject.SetActive(true);
        }
    }

    void Update()
    {
    }

    //Eggs
    void EasterEggs() //Яйцеооо
    {
        // Picks one spot whose x lies outside -149..149, so the egg sits in a band at the far left
        // or far right of the map; y can be any row. Its cell is not flagged.
        Debug.Log("EggsPlaced");

        int X = Random.Range(-200, 200);
        int Y = Random.Range(-80, 80);
        while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1 || (X < 150 && X > -150))
        {
            X = Random.Range(-200, 200);
            Y = Random.Range(-80, 80);
        }
        Instantiate(egg1, new Vector3(X, Y, 10f), transform.rotation);
    }

    /// <summary>
    /// Scatters 15 apples, since i runs 0 through 14. Each goes on a free cell, is randomly
    /// mirrored, and then has its cell flagged.
    /// </summary>
    void AppleGenerate()
    { 
        Debug.Log("ApplesPlaced");
        for (int i = 0; i <= 14; i++)
        {
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            // Re-rolls both coordinates until the cell is free. This needs free cells to remain,
            // and out of 400 by 160 cells only a few thousand are ever taken.
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }
            Ist = Instantiate(apple, new Vector3(X, Y, 10f), transform.rotation);
            RotateObj_Hor(Ist);
            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }
    }
    
    /// <summary>
    /// Lines the rim with wall pieces. The rows sit at y 80.5 and -82.5, with one piece every 4.3
    /// units from x -201 while x stays under 201, which gives 94 pieces per row. The sides use
    /// verticalwall every 0.5 units from y -81 to 80.5, which gives 324 pieces each at x 201 and x
    /// -202.
    /// </summary>
    void WallGenerate()
    {
        Debug.Log("WallsPlaced");
        for (float i = -201; i < 201; i += 4.3f)
        {
            Instantiate(wall, new Vector3(i, 80.5f, 0.1f), transform.rotation);
            Instantiate(wall, new Vector3(i, -82.5f, -0.5f), transform.rotation);
        }
        for (float i = -81; i < 81; i += 0.5f)
        {
            Instantiate(verticalwall, new Vector3(201, i, -0.5f), transform.rotation);
            Instantiate(verticalwall, new Vector3(-202, i, -0.5f), transform.rotation);
        }
    }
 
    void RotateObj_Hor(GameObject obj) //Метод для объєктів - дзеркально перевертає тх горизонтально
    {
        // Integer Random.Range excludes its upper bound, so kef is 1 or 2, a coin flip. On 1 the
        // local x scale is negated, which mirrors the object but keeps its size.
        int kef = Random.Range(1, 3);
        Vector3 coords = obj.transform.localScale;
        if (kef == 1)
        {
            coords.x = -coords.x;
        }
        obj.transform.localScale = coords;
    }

    /// <summary>
    /// Uses the same coin flip as RotateObj_Hor but negates the y scale. LeavesGenerate and
    /// IceGenerate apply both flips, so each of the four mirror combinations has probability one
    /// quarter.
    /// </summary>
    void RotateObj_Ver(GameObject obj) //Метод для объєктів - дзеркально перевертає тх вертикально
    {
        int kef = Random.Range(1, 3);
        Vector3 coords = obj.transform.localScale;
        if (kef == 1)
        {
            coords.y = -coords.y;
        }
        obj.transform.localScale = coords;
    }

    /// <summary>
    /// Places 73 barrels, since i runs 0 through 72. This is the first scatter pass, so at this
    /// point only flags already held by the static grid can block a roll.
    /// </summary>
    void BarrelGenerate() 
    {
        Debug.Log("BarrelsPlaced");
        //Сначала генерируем бочки
        for (int i = 0; i <= 72; i++)
        {
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            // chance runs 1..100: 1..10 picks barrel2 (10 percent) and 11..100 picks barrel. It is
            // rolled once, before the position search, and is not re-rolled along with the
            // position.
            int chance = Random.Range(1, 101);

            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }

            if (chance <= 10)
                Ist = Instantiate(barrel2, new Vector3(X, Y, -0.5f), transform.rotation);
            else if (chance <= 100)
                Ist = Instantiate(barrel, new Vector3(X, Y, -0.5f), transform.rotation);

            RotateObj_Hor(Ist);

            // Flags a plus shape, the barrel's cell and its four orthogonal neighbours, so later
            // items cannot land right beside it. The neighbours are flagged without checking
            // whether they were already taken.
            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
            NdMapGenerator.Decorations[X + 1 + Dec_Eq, Y + Dec_Eq] = 1;
            NdMapGenerator.Decorations[X - 1 + Dec_Eq, Y + Dec_Eq] = 1;
            NdMapGenerator.Decorations[X + Dec_Eq, Y - 1 + Dec_Eq] = 1;
            NdMapGenerator.Decorations[X + Dec_Eq, Y + 1 + Dec_Eq] = 1;
        }
    }

    /// <summary>
    /// Spawns one apple on a free cell at z -0.5, unlike the z 10 used by AppleGenerate. It then
    /// waits EnemyManager.wavetimes seconds and starts a new copy of itself to place the next
    /// apple. The spawned cell is not flagged in Decorations.
    /// </summary>
    IEnumerator Regenerate()
    {
        int X = Random.Range(-200, 200);
        int Y = Random.Range(-80, 80);

        while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
        {
            X = Random.Range(-200, 200);
            Y = Random.Range(-80, 80);
        }

        Ist = Instantiate(apple, new Vector3(X, Y, -0.5f), transform.rotation);
        RotateObj_Hor(Ist);

        yield return new WaitForSeconds(EnemyManager.wavetimes);

        // Each pass starts a fresh coroutine instead of looping. StartCoroutine ties that
        // coroutine to this MonoBehaviour, so the chain lasts only as long as the component's
        // coroutines run.
        StartCoroutine(Regenerate());
     
    }

    /// <summary>
    /// Scatters 221 mushrooms on the grass theme and 351 on snow, from Kef 220 plus 130 with an
    /// inclusive loop. Each iteration first finds a free random cell. Some iterations then try to
    /// place the mushroom next to the previous iteration's cell instead, which forms small
    /// clusters.
    /// </summary>
    void MushroomGenerate() 
    {
        Debug.Log("ShroomsPlaced");
        //Далее на очереди грибы
        int chance; 
        // Mush holds cumulative thresholds for the 1..100 chance roll; the arrays are declared at
        // the end of the class.
        if(NewGameButtons.map_type == 1)
            Mush = Mush_snow; else Mush = Mush_grass;

        int Kef = 220;
        if(NewGameButtons.map_type == 1)
            Kef += 130;

        for (int i = 0; i <= Kef; i++)
        {
            chance = Random.Range(1, 101);

            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);

            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }

           // Random.Range(1, 40) gives 1..39, so values 1..10 send 10 rolls in 39 to this cluster
           // branch.
           if (Random.Range(1, 40) <= 10)
            {
                // Each offset is 1 or 2, so the cluster spot is one of four cells in the positive
                // x and y direction from LastX, LastY.
                int NearX = Random.Range(1, 3);
                int NearY = Random.Range(1, 3);
                // Timeout counts offset re-rolls. Once ten checks in a row have found flagged
                // cells, the loop breaks with Timeout at 0 and this iteration places nothing.
                int Timeout = 10;
                while (NdMapGenerator.Decorations[LastX + NearX + Dec_Eq, LastY + NearY + Dec_Eq] == 1)
                {
                    NearX = Random.Range(1, 3);
                    NearY = Random.Range(1, 3);
                    Timeout--;
                    if (Timeout == 0)
                        break;
                }

                if (Timeout != 0)
                {
                    // Picks the prefab by comparing chance with the cumulative thresholds. With
                    // Mush_grass, a roll of 50 fails 36, passes 72 and gives mushroom2; with
                    // Mush_snow the same roll passes 50 and gives mushroom3.
                    if (chance <= Mush[0])
                        Ist = Instantiate(mushroom1, new Vector3(LastX + NearX, LastY + NearY, 10f), transform.rotation);
                    else if (chance <= Mush[1])
                        Ist = Instantiate(mushroom2, new Vector3(LastX + NearX, LastY + NearY, 10f), transform.rotation);
                    else if (chance <= Mush[2])
                        Ist = Instantiate(mushroom3, new Vector3(LastX + NearX, LastY + NearY, 10f), transform.rotation);
                    else if (chance <= Mush[3])
                        Ist = Instantiate(mushroom4, new Vector3(LastX + NearX, LastY + NearY, 10f), transform.rotation);

                    RotateObj_Hor(Ist);

                    NdMapGenerator.Decorations[LastX + NearX + Dec_Eq, LastY + NearY + Dec_Eq] = 1;
                }
            }
            else
            {
                if (chance <= Mush[0])
                    Ist = Instantiate(mushroom1, new Vector3(X, Y, 10f), transform.rotation);
                else if (chance <= Mush[1])
                    Ist = Instantiate(mushroom2, new Vector3(X, Y, 10f), transform.rotation);
                else if (chance <= Mush[2])
                    Ist = Instantiate(mushroom3, new Vector3(X, Y, 10f), transform.rotation);
                else if (chance <= Mush[3])
                    Ist = Instantiate(mushroom4, new Vector3(X, Y, 10f), transform.rotation);

                RotateObj_Hor(Ist);

                NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
            }

            // Stored even on a cluster iteration, where X, Y was rolled but not used, so the next
            // cluster is anchored to that unused free cell.
            LastX = X;
            LastY = Y;
        }
    }
 
    /// <summary>
    /// Places 181 stones on grass and 331 on snow, from Kef 180 plus 150 on theme 1 with an
    /// inclusive loop. This runs before mushrooms, so mushrooms avoid the stones.
    /// </summary>
    void StoneGenerate() //Генератор камней
    {
        Debug.Log("StonesPlaced");
        int chance; int Kef = 180;
        if(NewGameButtons.map_type == 1)
            Kef += 150;
        for (int i = 0; i <= Kef; i++)
        {
            chance = Random.Range(1, 101);

            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }

            // chance splits 30, 30, 30 and 10 percent across stone1 to stone4. Stones are not
            // mirrored.
            if (chance <= 30)
            {
                Ist = Instantiate(stone1, new Vector3(X, Y, -0.5f), transform.rotation);

            }
            else if (chance <= 60)
            {
                Ist = Instantiate(stone2, new Vector3(X, Y, 10f), transform.rotation);
            }
            else if (chance <= 90)
            {
                Ist = Instantiate(stone3, new Vector3(X, Y, -0.5f), transform.rotation);
            }
            else if (chance <= 100)
            {
                Ist = Instantiate(stone4, new Vector3(X, Y, -0.5f), transform.rotation);
            }

            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
            // Only stone2 (chance 31..60), which is also the only stone created at z 10, reserves
            // the plus shape of neighbours the way a barrel does. The other stones reserve only
            // their own cell.
            if (chance > 30 && chance <= 60)
            {
                NdMapGenerator.Decorations[X + 1 + Dec_Eq, Y + Dec_Eq] = 1;
                NdMapGenerator.Decorations[X - 1 + Dec_Eq, Y + Dec_Eq] = 1;
                NdMapGenerator.Decorations[X + Dec_Eq, Y - 1 + Dec_Eq] = 1;
                NdMapGenerator.Decorations[X + Dec_Eq, Y + 1 + Dec_Eq] = 1;
            }
        }
    }

    /// <summary>
    /// Places 21 torches on grass and 61 on snow, from kef 20 tripled on theme 1 with an inclusive
    /// loop. Each torch goes on a free cell and is not mirrored.
    /// </summary>
    void TorchGenerate()
    {
        Debug.Log("TorchPlaced");
        int chance; 
        int kef = 20;
        if(NewGameButtons.map_type == 1)
            kef *= 3;

        for (int i = 0; i <= kef; i++)
        {
            chance = Random.Range(1, 101);
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }
            Ist = Instantiate(torch, new Vector3(X, Y, 10f), transform.rotation);
            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }
    }

    /// <summary>
    /// Fills the grass theme with 2301 tufts, taking only the cells the item routines left free.
    /// chance 1..14, 15..28, 29..42 and 43..56 give grass1 to grass4, 57..70 gives smallgrass1, and
    /// 71..85 and 86..100 give smallgrass2 and smallgrass3.
    /// </summary>
    void GrassGenerate() 
    {
        //Затем летит трава. Самое простое - просто ставим объекты
        Debug.Log("GrassPlaced");
        int GRASS = 2300; int chance;
        for (int i = 0; i <= GRASS; i++)
        {
            chance = Random.Range(1, 101);
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }
         
            if (chance <= 14)
                Ist = Instantiate(grass1, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 28)
                Ist = Instantiate(grass2, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 42)
                Ist = Instantiate(grass3, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 56)
                Ist = Instantiate(grass4, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 70)
                Ist = Instantiate(smallgrass1, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 85)
                Ist = Instantiate(smallgrass2, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 100)
                Ist = Instantiate(smallgrass3, new Vector3(X, Y, 10f), transform.rotation);

            RotateObj_Hor(Ist);
         
            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }

    }
    
    /// <summary>
    /// Drops 26 leaves, from Kef 25 with an inclusive loop, half leaf1 and half leaf2, each flipped
    /// independently on both axes. Start calls this only on theme 0, so Kef stays 25.
    /// </summary>
    void LeavesGenerate() 
    {
        //Листья
       
        Debug.Log("LeavesPlaced");
        int chance;
        int Kef = 25;
        if(NewGameButtons.map_type == 1)
            Kef *= 2;
        for (int i = 0; i <= Kef; i++)
        {
            chance = Random.Range(1, 101);
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }

            if (chance <= 50)
            {
                Ist = Instantiate(leaf1, new Vector3(X, Y, 10f), transform.rotation);
            }
            else if (chance <= 100)
            {
                Ist = Instantiate(leaf2, new Vector3(X, Y, 10f), transform.rotation);
            }

            RotateObj_Hor(Ist);
            RotateObj_Ver(Ist);

            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }
    }

    /// <summary>
    /// Covers the snow theme with 2001 ice pieces: chance 1..60 gives ice3, 61..80 gives ice1 and
    /// 81..100 gives ice2, so 60, 20 and 20 percent. Each piece is mirrored on both axes.
    /// </summary>
    void IceGenerate() 
    {
        Debug.Log("IcePlaced"); 
        int ICE = 2000; int chance;
        for (int i = 0; i <= ICE; i++)
        {
            chance = Random.Range(1, 101);
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }
         
            if (chance <= 60)
                Ist = Instantiate(ice3, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 80)
                Ist = Instantiate(ice1, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 100)
                Ist = Instantiate(ice2, new Vector3(X, Y, 10f), transform.rotation);
         
            RotateObj_Hor(Ist);
            RotateObj_Ver(Ist);
         
            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }

    }

    /// <summary>
    /// Adds 301 snowflakes after the ice pass, without mirroring. chance 1..30 gives snowflake5,
    /// 31..55 snowflake4, 56..80 snowflake3, 81..90 snowflake2 and 91..100 snowflake1.
    /// </summary>
    void SnowflakeGenerate() 
    {
        Debug.Log("SnowflakePlaced");
        int SNWFLK = 300; int chance;
        for (int i = 0; i <= SNWFLK; i++)
        {
         
            chance = Random.Range(1, 101);
            int X = Random.Range(-200, 200);
            int Y = Random.Range(-80, 80);
            while (NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = Random.Range(-200, 200);
                Y = Random.Range(-80, 80);
            }

            if (chance <= 30)
                Ist = Instantiate(snowflake5, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 55)
                Ist = Instantiate(snowflake4, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 80)
                Ist = Instantiate(snowflake3, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 90)
                Ist = Instantiate(snowflake2, new Vector3(X, Y, 10f), transform.rotation);
            else if (chance <= 100)
                Ist = Instantiate(snowflake1, new Vector3(X, Y, 10f), transform.rotation);
          
            NdMapGenerator.Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }

    }

   /// <summary>
   /// Cumulative upper bounds on the 1..100 roll for mushroom1 to mushroom4, here 36, 36, 27 and 1
   /// percent. The last entry is 100, so every roll selects a prefab.
   /// </summary>
   int[] Mush_grass = {36, 72, 99, 100};
   /// <summary>
   /// Snow weights: 4, 4, 42 and 50 percent, favouring mushroom3 and mushroom4.
   /// </summary>
   int[] Mush_snow = {4, 8, 50, 100};
   /// <summary>
   /// Set by MushroomGenerate to one of the two arrays above; it holds no array until that method
   /// runs.
   /// </summary>
   int[] Mush;
}
