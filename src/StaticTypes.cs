/*
 * Holds the Items enum, which items return to report their kind.
 */
using UnityEngine;

public static class StaticTypes
{
    public enum Items
    {
        ITEM,
        NUTRIENT,
        MEAT
    };
}
