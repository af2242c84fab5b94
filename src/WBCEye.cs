/*
 * Turns an eye each frame to face the player. If there is no player it faces targetTransform
 * instead, and if neither exists it keeps its last rotation.
 */
using UnityEngine;

public class WBCEye : MonoBehaviour {

    private Vector3 target;
    private Vector3 norTar;
    private float angle;
    private Quaternion rotation;
    public Transform targetTransform;

    private Transform m_CashedTransform;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        this.m_CashedTransform = this.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerManager.Instance.GetPlayer() != null)
        {
            this.target = PlayerManager.Instance.GetPlayer().position;
        }
        else if (this.targetTransform != null)
        {
            this.target = this.targetTransform.position;
        } else
        {
            return;
        }

        this.norTar = (this.target - this.transform.position).normalized;
        // Atan2 gives the target's angle from the +x axis, and subtracting 90 points the sprite's
        // local up axis at it. Example: a target straight to the right gives an angle of 0 and a
        // rotation of -90.
        this.angle = Mathf.Atan2(this.norTar.y, this.norTar.x) * Mathf.Rad2Deg;
        this.rotation = new Quaternion();
        this.rotation.eulerAngles = new Vector3(0, 0, (this.angle - 90));
        this.m_CashedTransform.rotation = this.rotation;
    }
}
