/*
 * Offers ApplyEffect for a gene id and value, and its body is empty.
 */
using UnityEngine;

public class Genes
{
    public void ApplyEffect(int id,float val)
    {
    }
}
