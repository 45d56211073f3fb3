/*
 * Declares Structs, a class with no members, and the plain float vectors float2, float3 and
 * float4, whose constructors set every omitted component to 0.
 */
using UnityEngine;

public class Structs
{
    
}

public struct float4
{
    public float x, y, z, w;

    public float4(float x = 0f, float y = 0f, float z = 0f, float w = 0f)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }
}

public struct float3
{
    public float x, y, z;

    public float3(float x = 0f, float y = 0f, float z = 0f)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

public struct float2 
{
    public float x, y;

    public float2(float x = 0f, float y = 0f)
    {
        this.x = x;
        this.y = y;
    }
    
}
