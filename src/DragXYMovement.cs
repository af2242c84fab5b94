/*
 * Drag effect that leaves ShakeForceVector unchanged and, on every tick, asks PlayerManager for a
 * gravity scale of 10 and an x drag of 20.
 */
using UnityEngine;

public class DragXYMovement : AbstractVirusEffectMovement
{

    public override void CalculateEffectValues()
    {

        PlayerManager.Instance.ChangePlayerGravityScale(10);
        Transform player = PlayerManager.Instance.GetPlayer();
        Sperm playerSperm = player.GetComponent<Sperm>();
        PlayerManager.Instance.DragXVelocity();
        PlayerManager.Instance.ChangeXDragVelocity(20f);

    }



}
