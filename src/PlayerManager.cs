/*
 * Tracks the player's Transform, finding it by tag on demand or spawning it from a Resources
 * prefab, and sends each gameplay change to the player's Sperm component, Rigidbody2D or collider.
 * Most methods do nothing while no player is cached, so they rely on GetPlayer or ReCreatePlayer
 * having filled the field first; only GetPlayer and GetPlayerPositionAlignedWithCameraZ look it up
 * by tag. Spawning and destroying keep RaceManager's racer list in step. Both kill paths stop
 * motion, mark the Sperm dead, disable its collider, fire the death event, play the death sound
 * and take a life from LivesController.
 */
using UnityEngine;


public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Static instance that every caller goes through; the player field below is cached on it.
    /// </summary>
    private static readonly PlayerManager instance = new PlayerManager();

    /// <summary>
    /// Null until GetPlayer finds a tagged object or ReCreatePlayer spawns one, and reset by
    /// destroyPlayer; Unity's overloaded equality also makes a destroyed object compare equal to
    /// null.
    /// </summary>
    private Transform player;

    private PlayerManager() { }
    //ability to reference things within the prefab
    public static PlayerManager Instance
    {
        get
        {

            return instance;
        }
    }


    /// <summary>
    /// Lazy lookup: searches by PLAYER_OBJ_TAG only while the cache is null, so once found, later
    /// calls skip the search; returns null when no object carries the tag.
    /// </summary>
    public Transform GetPlayer()
    {
        if (player == null)
        {
            GameObject temporaryPlayerObject = GameObject.FindWithTag(GameConstants.PLAYER_OBJ_TAG);

            if (temporaryPlayerObject != null)
            {

                player = temporaryPlayerObject.transform;
            }
        }

        return player;
    }

    /// <summary>
    /// Keeps the player's x and y but takes the main camera's z, e.g. player at (3, 2, 0) with the
    /// camera at z -10 gives (3, 2, -10); Vector3.zero when no player can be found.
    /// </summary>
    public Vector3 GetPlayerPositionAlignedWithCameraZ()
    {
        if (GetPlayer() == null)
        {
            return Vector3.zero;
        }
        return new Vector3(GetPlayer().position.x, GetPlayer().position.y, Camera.main.transform.position.z);

    }

    /// <summary>
    /// Reads only the cached field without a lookup, so it returns 0 before GetPlayer has run or
    /// after destroyPlayer, not just when both are at the same spot.
    /// </summary>
    public float DistanceFrom(Transform otherTransform)
    {
        if (player != null)
        {

            return Vector3.Distance(player.transform.position, otherTransform.position);
        }

        return 0;
    }

    /// <summary>
    /// True only when the player's x is strictly greater, e.g. player x 5 against other x 5 gives
    /// false; needs a cached player.
    /// </summary>
    public bool IsPlayerInFronOfTransform(Transform otherTransform)
    {
        var playerPosition = player.transform.position;
        if (playerPosition.x > otherTransform.position.x)
        {
            return true;
        }


        return false;
    }


    public void ReCreatePlayer()
    {
        // Spawns only when none is cached, so repeated calls do not create a second player.
        if (player == null)
        {
            GameObject newPlayer = Instantiate(Resources.Load("Sperm/PrefabForScript/Mock1")) as GameObject;
            if (newPlayer != null)
            {
                player = newPlayer.transform;

                // Makes sure the new player carries a CameraLimitsUpdater, adding one when the
                // prefab has none.
                CameraLimitsUpdater limitsUpdater = newPlayer.GetComponent<CameraLimitsUpdater>();

                if (limitsUpdater == null)
                {
                    limitsUpdater = newPlayer.AddComponent<CameraLimitsUpdater>();


                }

                int gravityOptionValue = PlayerPrefs.GetInt("TapMoveOption");//Bring preference for gravity option


                float gravity = GameConstants.GetGravityScaleValue(gravityOptionValue);



                Sperm spermScript = player.transform.gameObject.GetComponent<Sperm>();
                if (player != null)
                {
                    // Adds the new player to the race so RaceManager ranks it from the next
                    // Update.
                    RaceManager.Instance.RegisterRacer(player);
                }

                // Turns the player's collider on right after spawning.
                ResetLayersCollisions();

            }
        }
    }
    /// <summary>
    /// This method is useful when the player exits the level by going to the next, to make sure the sperm is free for collisions in the next level
    /// </summary>
    public void ResetPlayerCollisions()
    {
        ResetLayersCollisions();
    }

    /// <summary>
    /// Null when no player is cached or when it has no CameraLimitsUpdater.
    /// </summary>
    public CameraLimitsUpdater GetCameraUpdatorScript()
    {
        if (player != null)
        {
            return player.transform.GetComponent<CameraLimitsUpdater>();
        }

        return null;

    }
    /// <summary>
    /// For when we go on throning or anything that requires the the player to halt it's movement
    /// </summary>
    public void ActivateSpermPhysics()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.ActivatePhysics();

        }

    }

    /// <summary>
    /// For when we go on throning or anything that requires the the player to halt it's movement
    /// </summary>
    public void DeactivateSpermPhysics()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.DeactivatePhysics();

        }

    }
    /// <summary>
    /// For when the user takes the drugs and bottles some special in a special zone.
    /// </summary>
    /// <param name="newValue">New value.</param>
    public void ChangePlayerGravityScale(float newValue)
    {
        // The kill and take-control paths pass 40 and 0 here; the restore methods put back the
        // preference value.
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.GravityScale = newValue;

        }
    }

    /// <summary>
    /// Turns drag on without changing its amount; ChangeXDragVelocity sets the amount.
    /// </summary>
    public void DragXVelocity()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.DragXVelocity = true;
        }
    }

    public void ChangeXDragVelocity(float xValue)
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.xVelocityDrag = xValue;
        }
    }

    /// <summary>
    /// The player's current Rigidbody2D velocity, or Vector2.zero without a cached player.
    /// </summary>
    public Vector2 GetPlayerSpeed()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            return spermScript.rigidbody2D.velocity;

        }
        return Vector2.zero;

    }
    /// <summary>
    /// called usually when a pinch has finished. Essentially just restores the org attributes for the player from the preferences
    /// </summary>
    public void RestorOrgSpermAttributes()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();

            //Bring preference for gravity option
            int gravityOptionValue = PlayerPrefs.GetInt("TapMoveOption");

            float gravity = GameConstants.GetGravityScaleValue(gravityOptionValue);

            //Apply the gravity scale rigth now.
            spermScript.GravityScale = gravity;

        }
    }

    public void RestorOrgSpermGravityScale()
    {
        // Same steps as RestorOrgSpermAttributes: the TapMoveOption preference, 0 when unset as
        // PlayerPrefs.GetInt defaults, is mapped by GameConstants.GetGravityScaleValue to a
        // gravity scale and applied at once.
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();

            //Bring preference for gravity option
            int gravityOptionValue = PlayerPrefs.GetInt("TapMoveOption");

            float gravity = GameConstants.GetGravityScaleValue(gravityOptionValue);

            //Apply the gravity scale rigth now.
            spermScript.GravityScale = gravity;



        }
    }



    // method for restoring after changing to power syringe that increases  X
    public void RestorOrgSpermXDragValue(float xDragValue, bool apply)
    {
        // Sets both the drag amount and whether it applies, so a caller can put back the pair it
        // read before a power-up changed them.
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.xVelocityDrag = xDragValue;
            spermScript.DragXVelocity = apply;


        }
    }

    /// <summary>
    /// Returns the static settings value, not the player's live drag; getPlayerDragValue reads that
    /// from the component.
    /// </summary>
    public float getPlayerXDragValue()
    {
        return SettingsAppliedValues.dragValue;
    }

    public bool IsXDragApplied()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            return spermScript.DragXVelocity;
        }

        return false;
    }

    public void ApplyPinchSettings()
    {
        //Apply gravity scale
        float newXForce = SettingsAppliedValues.xForceValue;
        float newYForce = SettingsAppliedValues.yForceValue;
        float newGravity = SettingsAppliedValues.gravityValue;
        float newDragValue = SettingsAppliedValues.dragValue;
        float newMaxX = SettingsAppliedValues.maxXVelocity;
        float newMaxY = SettingsAppliedValues.maxYVelocity;
        // The settings are read before the player check, but nothing is written when no player is
        // cached.
        if (player != null)
        {
            // Forces and gravity go into the static Sperm.pinchForceValues, shared by every Sperm,
            // while drag and max velocity are set on this player's component only.
            Sperm spermScript = player.transform.GetComponent<Sperm>();

            //Change global velocities
            Sperm.pinchForceValues.x = newXForce;
            Sperm.pinchForceValues.y = newYForce;
            Sperm.pinchForceValues.z = newGravity;

            //Set the drag value - negative means it's not applied.
            spermScript.XVelocityDrag = newDragValue;

            //Apply new max Velocities
            spermScript.maxVelocity.x = newMaxX;
            spermScript.maxVelocity.y = newMaxY;



            // Runs after every value is written so they are all in place when it is called.
            spermScript.ReapplyPinchValues();


        }
    }

    public float getPlayerDragValue()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            return spermScript.XVelocityDrag;
        }

        return 0;
    }

    public void destroyPlayer()
    {
        //We destroy the sniper
        Debug.Log("Destroying the player  0982301230192830129381092830182301982309183098249872193487298349b ");
        if (player != null)
        {
            // Deregisters before destroying so RaceManager's list no longer holds this Transform.
            RaceManager.Instance.DeRegisterRacer(player);
            Destroy(player.gameObject);
            // Destroy takes effect at the end of the frame; a ReCreatePlayer before then still
            // spawns a new player.
            player = null;

        }
    }


    public void ZeroRotation()
    {
        if (player != null)
        {
            player.rotation = Quaternion.identity;
        }
    }

    public void KillNotDestroy(Level.LosingReasonEnum reason)
    {
        // Death with a fall: gravity scale 40, collider off and an upward force of 600, so the
        // body jumps and then drops through the level, drawn at sorting order 10; the object stays
        // in the scene, unlike destroyPlayer.
        if (player != null)
        {
            // Velocity is cleared before the upward force is added below, so every death starts
            // the jump from rest.
            player.transform.rigidbody2D.velocity = Vector2.zero;
            ChangePlayerGravityScale(40f);
            ZeroRotation();
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.ZeroVelocities();
            spermScript.ChangeTransitionToDeath();
            spermScript.ControlTakenFromPlayer = true;
            spermScript.DeadSperm = true;
            spermScript.DisablePinchEvents();
            LevelManager.Instance.CurrentLevel.LosingReason = reason;
            //REset player collider
            spermScript.rigidbody2D.collider2D.enabled = false;

            //Reduce the sorting level.
            SpriteRenderer spriteRendererPlayer = player.gameObject.GetComponent<SpriteRenderer>();
            if (spriteRendererPlayer != null)
            {
                spriteRendererPlayer.sortingOrder = 10;
            }

            spermScript.rigidbody2D.AddForce(new Vector2(0, 600));

            //Send notification to death event
            GameStatsManager.Instance.DeathEvent();

            //Play Dying sound
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_DEATH);

            //lose life
            LivesController.Instance.LoseLife();
        }
    }


    public void KillImediate(Level.LosingReasonEnum reason)
    {
        // Same death bookkeeping as KillNotDestroy but with gravity 0 and no upward force, so the
        // body stays where it died; it gets no death transition, is not marked as control taken,
        // and is drawn behind at sorting order -10.
        if (player != null)
        {

            LevelManager.Instance.CurrentLevel.LosingReason = reason;
            player.transform.rigidbody2D.velocity = Vector2.zero;
            ChangePlayerGravityScale(0f);
            ZeroRotation();
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.ZeroVelocities();
            spermScript.DeadSperm = true;
            spermScript.DisablePinchEvents();
            //REset player collider
            spermScript.rigidbody2D.collider2D.enabled = false;

            //Reduce the sorting level.
            SpriteRenderer spriteRendererPlayer = player.gameObject.GetComponent<SpriteRenderer>();
            if (spriteRendererPlayer != null)
            {
                spriteRendererPlayer.sortingOrder = -10;
                spriteRendererPlayer.sortingLayerID = 1;
            }


            //Send notification to death event
            GameStatsManager.Instance.DeathEvent();

            //Play Dying sound
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_DEATH);

            //lose life
            LivesController.Instance.LoseLife();
        }
    }

    public void ShowLoseDialogAndDestroy()
    {
        // Hands off to Sperm.KillByAcid; nothing here shows a dialog or destroys the object
        // directly.
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.KillByAcid();

        }
    }
    public void AddDownForce()
    {
        // Fixed downward push of 100 through AddForce in its default force mode.
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.rigidbody2D.AddForce(new Vector2(0, -100f));
        }
    }

    public void AddReflectiveForce(Collision2D collision)
    {
        // Reads contacts[0] before the player check, so the collision must have at least one
        // contact; a normal of (0, 1) gives a force of (0, -100).
        Vector2 normal = collision.contacts[0].normal;
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();

            spermScript.rigidbody2D.AddForce(normal * -100f);
        }
    }

    public void ShowPlayerTouchedAcidEffect()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.ShowAcidHurtAnimation();
        }
    }

    public CameraFollow GetAttachedCameraFollower()
    {


        // Returns the main camera's CameraFollow, but only while a player is cached; null
        // otherwise.
        if (player != null)
        {
            return Camera.main.gameObject.GetComponent<CameraFollow>();

        }


        return null;
    }

    public void ApplyInitialVelocity()
    {
        if (player != null)
        {
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.ApplyInitialVelocity();
        }
    }

    public void ResetLayersCollisions()
    {
        // Requires a cached player; re-enables the collider the kill methods turn off, and
        // ReCreatePlayer and ResetPlayerCollisions call it.
        Sperm spermScript = player.transform.GetComponent<Sperm>();

        if (spermScript != null)
        {
            spermScript.rigidbody2D.collider2D.enabled = true;
        }
    }

    public void TakeControlFromPlayer()
    {
        // Freezes the player like the kill paths, with velocity 0, gravity 0, upright rotation and
        // pinch events off, but leaves it alive: no death flag, life loss or death event.
        if (player != null)
        {
            player.transform.rigidbody2D.velocity = Vector2.zero;
            ChangePlayerGravityScale(0f);
            ZeroRotation();
            Sperm spermScript = player.transform.GetComponent<Sperm>();
            spermScript.ControlTakenFromPlayer = true;
            spermScript.DisablePinchEvents();
        }
    }
}
