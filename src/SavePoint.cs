using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
/// <summary>
/// Savepoints Holder, General object placed on the level as '__sp' to hold positional information about a player save point
/// </summary>
public class SavePoint : MonoBehaviour
{
    bool ReachedSavePoint;
    SavePointModel savePointModel;

    /// <summary>
    /// Shared across all save points and never reset, so IDs keep rising across level loads.
    /// </summary>
    private static int COUNTER = 0;
    private int ID = -1;
    public string savePointId = string.Empty;

    /// <summary>
    /// Reuses the stored model when one matches this position, so the ID stays stable between
    /// sessions; otherwise the counter value becomes the new ID.
    /// </summary>
    private void Awake()
    {
        //generates an ID for this Transform
        COUNTER++;

        //See if we loaded a model
        SavePointModel model = GetModelForTransform();

        //We did not load a model this is a new savepoint so create one
        if (model != null)
        {
            savePointModel = model;
            ID = savePointModel.PointID;
        }
        else
        {
            ID = COUNTER;
            CreateCorrespondingSavePointModel();
        }

        //Make sure there's a trigger that we can use
        InstallCollider();
    }

    /// <summary>
    /// A trigger is always forced on, whether the collider was already there or has just been
    /// added.
    /// </summary>
    private void InstallCollider()
    {
        BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();

        if (collider == null)
        {
            collider = gameObject.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
        }
        else
        {
            collider.isTrigger = true;
        }
    }

    private SavePointModel GetModelForTransform()
    {
        Level currentLevel = LevelManager.Instance.CurrentLevel;
        if (currentLevel != null)
        {
            // Matched by whole-number position; see CheckSavePointContainer.
            return currentLevel.getCorrespondingSavePointModel(transform.position.x, transform.position.y);
        }
        return null;
    }

    /// <summary>
    /// Assumes CurrentLevel is not null, unlike GetModelForTransform.
    /// </summary>
    private void CreateCorrespondingSavePointModel()
    {
        //Add to current Level the save point model and make it permanent
        SavePointModel model = LevelManager.Instance.CurrentLevel.CreateSavePoint(transform.position.x, transform.position.y,
                                    LevelManager.Instance.CurrentLevel.LevelNumber, ID);
        //assigns the model to this object.
        if (model != null)
        {
            savePointModel = model;
        }
    }

    private void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag(GameConstants.PLAYER_OBJ_TAG))
            return;
        ReachedSavePoint = true;
        //Store what the player has here, then make this the point to come back to
        Level currentLevel = LevelManager.Instance.CurrentLevel;
        CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
        savePointModel.PutOrReplaceValue(GameConstants.ENERGY_KEY, currentLevel.Energy.GetEnergyValue());
        savePointModel.PutOrReplaceValue(GameConstants.CAMERA_MIN_VALUE, cameraFollow.GetPersistableMinValues());
        savePointModel.PutOrReplaceValue(GameConstants.CAMERA_MAX_VALUE, cameraFollow.GetPersistableMaxValues());
        currentLevel.MarkSavePointAsLatest(savePointModel);
        doFlash();
    }

    private void doFlash()
    {
        HUDFlash flash = gameObject.AddComponent<HUDFlash>();
        flash.FlashIt();
    }
}
