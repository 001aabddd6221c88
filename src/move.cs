/*
 * Spawns a 5 by 5 block of map tiles around the object this script is on, and adds more as the
 * object crosses into new 600-unit grid cells. Each frame, Update turns the transform's x and z
 * position into a cell index. When that cell differs from the last one, Update starts CreateMap.
 * CreateMap fills any of the 25 cells within two cells of the current one that has no entry in the
 * map table. Nothing here removes entries, so earlier tiles stay in the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tracks two cells: the one the transform is in now (nowX, nowZ) and the one recorded at the last
/// change (oldX, oldZ). Both use the same cell numbering as the map keys.
/// </summary>
public class move : MonoBehaviour
{
    /// <summary>
    /// Tile prefabs to clone. The row at nowZ picks index 0 or 1 at random, and every other row
    /// uses index 0, so this array needs at least two entries.
    /// </summary>
    public GameObject[] modelList;

    /// <summary>
    /// Maps keys of the form "X{cellX}Y{cellZ}" to the spawned tile, with the letter Y holding the
    /// z index; for example, cell (-1, 2) becomes "X-1Y2". Checking Contains before Add keeps Add
    /// from throwing on an existing key.
    /// </summary>
    public Hashtable map = new Hashtable();

    /// <summary>
    /// Cell index along x of the current position, at 600 world units per cell.
    /// </summary>
    public int nowX;
    public int nowZ;
    /// <summary>
    /// Cell indices from the last cell change; Update compares against these to decide when to
    /// spawn.
    /// </summary>
    public int oldX;
    public int oldZ;

    // Use this for initialization
    void Start()
    {		
        // Loads all shaders up front, so tiles instantiated later do not hitch on first use.
        Shader.WarmupAllShaders();

        // Fills the grid around whatever nowX and nowZ hold before the first Update runs.
        StartCoroutine(CreateMap());
    }

    // Update is called once per frame
    void Update()
    {		
        // The cast applies to the position before the division, so both steps truncate toward
        // zero. Example: x = 1250 gives 1250 / 600 = 2.
        nowX = (int)transform.position.x / 600;

        nowZ = (int)transform.position.z / 600;

        // Truncation toward zero puts small negative positions in cell 0, so one is subtracted.
        // Example: x = -100 gives -100 / 600 = 0, and nowX then becomes -1, matching the tile
        // placed at -600.
        if (transform.position.x < 0)
        {
            nowX--;
        }
        if (transform.position.z < 0)
        {
            nowZ--;
        }

        // Only a cell change triggers spawning, so the 25 checks run once per crossing rather than
        // every frame.
        if (nowX != oldX || nowZ != oldZ)
        {
            // CreateMap has no yield before its end, so StartCoroutine runs all of its checks
            // within this call. They read nowX and nowZ before those values are copied into oldX
            // and oldZ.
            StartCoroutine(CreateMap());
            oldX = nowX;
            oldZ = nowZ;
        }
    }

    /// <summary>
    /// Visits offsets -2 to +2 on each axis, row by row. Rows go in z order 0, +1, +2, -1, -2, and
    /// within each row x goes 0, +1, +2, -1, -2. mZ is reset only at the start of a row, so every
    /// block in a row relies on the value set by that row's first block.
    /// </summary>
    IEnumerator CreateMap()
    {
        //外圈1
        int mX = nowX;
        int mZ = nowZ;
        // Must build the same string as the Add below; a mismatch would spawn duplicate tiles or
        // make Add throw.
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            // The int overload of Random.Range excludes its maximum, so (0, 2) yields 0 or 1.
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 2)]);
            // Places the tile at 600 times the cell index. For example, cell 2 sits at x = 1200,
            // the low edge of the range 1200 to 1799 that Update maps to cell 2.
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈2
        mX = nowX + 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 2)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈3
        mX = nowX + 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 2)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈4
        mX = nowX - 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 2)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈5
        mX = nowX - 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 2)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈6   
        mX = nowX;
        mZ = nowZ + 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            // Random.Range(0, 1) can only return 0, so this row and all later rows use the first
            // model.
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈7
        mX = nowX + 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈8 
        mX = nowX + 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈9
        mX = nowX - 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈10
        mX = nowX - 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈11
        mX = nowX;
        mZ = nowZ + 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈12
        mX = nowX + 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈13
        mX = nowX + 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈14
        mX = nowX - 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈15
        mX = nowX - 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈16 
        mX = nowX;
        // Rows behind the current one start here, with z offsets -1 and then -2.
        mZ = nowZ - 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈17
        mX = nowX + 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈18 
        mX = nowX + 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈19
        mX = nowX - 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈20
        mX = nowX - 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈21
        mX = nowX;
        mZ = nowZ - 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈22
        mX = nowX + 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈23
        mX = nowX + 2;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈24
        mX = nowX - 1;
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        //外圈25 结束位置
        mX = nowX - 2;
        // Last of the 25 cells, at offsets (-2, -2).
        if (!map.Contains("X" + mX + "Y" + mZ))
        {
            GameObject mMapKuai = Instantiate(modelList[Random.Range(0, 1)]);
            mMapKuai.transform.position = new Vector3(600 * mX, 0, 600 * mZ);
            map.Add("X" + mX + "Y" + mZ, mMapKuai);
        }
        // The only yield. Every tile above is created in the frame the coroutine starts, and this
        // wait only delays the coroutine's end.
        yield return new WaitForSeconds(0.0f);
    }
}
