/*
 * Holds a gene's id, name and float attributes. The first constructor allocates length zeroed
 * values, and the second stores the given array.
 */
using UnityEngine;

public struct Gene
{
    public int id;
    public string name;
    public float[] attributes;

    public Gene(int id, string name = "", int length = 1)
    {
        this.id = id;
        this.name = name;
        this.attributes = new float[length];
    }

    public Gene(int id, string name, float[] attributes)
    {
        this.id = id;
        this.name = name;
        this.attributes = attributes;
    }
}
