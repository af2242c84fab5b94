/*
 * Holds an X and a Y float in a class marked Serializable, so .NET serializers can write it.
 * ToString prints both values.
 */
using System;
using UnityEngine;

[Serializable]
public class PersistableVector2
{
    float xValue;

    float yValue;

    /// <summary>
    /// Leaves both values at 0.
    /// </summary>
    public PersistableVector2()
    {
    }

    public PersistableVector2(float x, float y)
    {
        X = x;
        Y = y;
    }

    public float X
    {
        get { return xValue; }
        set { xValue = value; }
    }

    public float Y
    {
        get { return yValue; }
        set { yValue = value; }
    }

    public override string ToString()
    {
        return "X: " + X + " Y:" + Y;
    }
}
