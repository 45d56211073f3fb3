/*
 * Drives a fog-of-war texture through a compute shader. Awake creates a random-write RenderTexture
 * sized to the map and looks up the HoleFog kernel. UpdateFog runs once at Start and again every
 * updateFog seconds. Each run collects the cells of faction 1 as revealers, along with their sight
 * values, and uploads both as buffers. It then dispatches 8×8 thread groups over the texture and
 * sets the result as the renderer's main texture.
 */
using UnityEngine;

public class MyFogOfWar : MonoBehaviour
{
    public float2[] revealers;
    public float[] sight;
    public ComputeShader fogCS;
    private int fogKernelHandle;
    public int resolutionX = 64;
    public int resolutionY = 64;
    public RenderTexture tex;
    public float updateFog = 1f;
    public float timer = 0;
    public Units units;
    public MakeMap makeMap;

    void Awake()
    {
        resolutionX = makeMap.mapWidth;
        resolutionY = makeMap.mapHeight;
        tex = new RenderTexture(resolutionX, resolutionY, 24);
        tex.enableRandomWrite = true;
        tex.Create();
        fogKernelHandle = fogCS.FindKernel("HoleFog");
        GetComponent<Renderer>().enabled = true;
    }
    private void Start()
    {
        UpdateFog();
    }
    private void Update()
    {
        timer += Time.deltaTime;
        if(timer >= updateFog)
        {
            UpdateFog();
            // Subtracts the interval instead of resetting, so leftover time carries into the next
            // one.
            timer -= updateFog;
        }
    }
    public void GetRevealers()
    {
        int i = 0;
        // Both arrays are sized to the faction list, so revealers[i] and sight[i] describe the
        // same cell.
        revealers = new float2[units.cellFaction[1].Count];
        sight = new float[units.cellFaction[1].Count];
        foreach( Cell c in units.cellFaction[1])
        {
            // The shift turns world positions on an origin-centred map into texel coordinates. The
            // map sizes are ints, so a width of 65 shifts by 32, and a cell at x = -32 lands at 0.
            revealers[i] = new float2(c.transform.position.x + makeMap.mapWidth / 2, c.transform.position.y + makeMap.mapHeight / 2);
            sight[i] = c.sight;
            i++;
        }
    }
    public void UpdateFog()
    {
        GetRevealers();
        fogCS.SetTexture(fogKernelHandle, "Result", tex);
        fogCS.SetInt("revealerCount", revealers.Length);
        fogCS.SetFloat("blur", 0.9f);
        // The stride of 8 bytes matches one float2. A buffer needs at least one element, so with
        // no revealers it holds one that revealerCount leaves unread.
        ComputeBuffer revealerBuffer = new ComputeBuffer(Mathf.Max(revealers.Length, 1), sizeof(float) * 2);
        revealerBuffer.SetData(revealers);
        fogCS.SetBuffer(fogKernelHandle, "revealers", revealerBuffer);
        ComputeBuffer sightBuffer = new ComputeBuffer(Mathf.Max(sight.Length, 1), sizeof(float));
        sightBuffer.SetData(sight);
        fogCS.SetBuffer(fogKernelHandle, "sight", sightBuffer);
        // Rounded up, so a width of 70 gives 9 groups and the edge texels are written too.
        fogCS.Dispatch(fogKernelHandle, (resolutionX + 7) / 8, (resolutionY + 7) / 8, 1);
        GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
        // Fresh buffers are created on every run and released here, after the dispatch that reads
        // them.
        revealerBuffer.Dispose();
        sightBuffer.Dispose();
    }
    /// <summary>
    /// Replaces the revealers with seven points that drift with Time.fixedTime. The sight array is
    /// replaced only when it has six or fewer entries. Any zero entry becomes 10*i+10, so index 0
    /// gets 10 and index 6 gets 70.
    /// </summary>
    public void SampleFog()
    {
        int size = 7;
        revealers = new float2[size];
        if(sight.Length <= 6)
        {
            sight = new float[size];
        }
        for (int i = 0; i < size; i++)
        {
            revealers[i] = new float2((i * 100) + (Time.fixedTime*20) + 1, 100 + Time.fixedTime*20 + 1);
            if(sight[i] == 0)
            {
                sight[i] = (10 * i) + 10;
            }
        }
    }
}
