/*
 * Bobs the object up and down with iTween, moving by yDistance and looping pingPong after Delay;
 * destroying the component stops every iTween on the object.
 */
using UnityEngine;

public class UpDownMovement : MonoBehaviour
{


    public iTween.EaseType easeType = iTween.EaseType.linear;
    public iTween.LoopType loopType = iTween.LoopType.pingPong;

    public float yDistance = 4f;
    public float Delay = 0.1f;



    void Start()
    {
        //requires iTween
        iTween.MoveBy(gameObject, iTween.Hash("y", yDistance, "easeType", easeType, "loopType", loopType, "delay", Delay));
    }

    void OnDestroy()
    {
        iTween.Stop(gameObject);

    }

}
