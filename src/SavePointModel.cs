using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
/// <summary>
/// Simple data model for tracking savepoint instances, responsible for basic 
/// ad tracking ids and any other properties the saved object my need to track.
/// </summary>
public class SavePointModel
{

    /// <summary>
    /// The level number, exposed as ContainerID.
    /// </summary>
    private int LevelNumber = 1;
    private PersistableVector2 savePointPosition = new PersistableVector2();

    /// <summary>
    /// Holds arbitrary per-save-point values; the values are object-typed, so callers must cast
    /// them.
    /// </summary>
    private Dictionary<string, object> keyValueProperties = new Dictionary<string, object>();

    private int ID = -1;

    public SavePointModel(float x, float y, int levelNumber, int ID)
    {
        savePointPosition.X = x;
        savePointPosition.Y = y;
        this.LevelNumber = levelNumber;
        this.ID = ID;
    }

    /// <summary>
    /// Determines if the X and Y parameters are inside the model, if so it returns itself if not it returns null
    /// </summary>
    /// <returns>The save point container.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public SavePointModel CheckSavePointContainer(float x, float y)
    {
        // Both sides are truncated toward zero before comparing. For example, 3.9 and 3.1 both
        // become 3 and match, but -0.5 and 0.5 also both become 0.
        if ((int)savePointPosition.X == (int)x && (int)savePointPosition.Y == (int)y)
        {
            return this;
        }

        return null;
    }

    public int PointID { get { return ID; } }
    public int ContainerID { get { return LevelNumber; } set { this.LevelNumber = value; } }

    public PersistableVector2 position { get { return savePointPosition; } set { savePointPosition = value; } }

    /// <summary>
    /// Retrieves an value for a key in common container of properties for the save point.
    /// </summary>
    /// <returns>The value for property.</returns>
    /// <param name="key">Key.</param>
    public System.Object GetValueForProperty(String key)
    {
        // Null is possible after deserialization, and then every key reads as missing.
        if (keyValueProperties == null)
        {
            return null;
        }

        if (keyValueProperties.ContainsKey(key))
        {
            return keyValueProperties[key];
        }

        return null;

    }

    /// <summary>
    /// Puts or replaces a value for a given key,
    /// In case the key exists, the value is replaced. If it does not exist it's created.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public void PutOrReplaceValue(string key, System.Object value)
    {
        if (keyValueProperties == null)
        {
            keyValueProperties = new Dictionary<string, object>();
        }

        // A key passed as null makes the dictionary throw.
        if (!keyValueProperties.ContainsKey(key))
        {
            keyValueProperties.Add(key, value);
        }
        else
        {
            keyValueProperties[key] = value;
        }
    }
}
