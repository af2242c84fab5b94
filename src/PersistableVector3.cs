/*
 * Adds a Z float to the serializable pair. It has only the three-value constructor, and its
 * ToString appends Z.
 */
using System;
using UnityEngine;

[Serializable]
public class PersistableVector3 : PersistableVector2
{
    float zValue;

    public PersistableVector3(float x, float y, float z) : base(x, y)
    {
        Z = z;
    }

    public float Z
    {
        get { return zValue; }
        set { zValue = value; }
    }

    public override string ToString()
    {
        return "X: " + X + " Y:" + Y + " Z:" + Z;
    }
}
