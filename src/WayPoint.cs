/*
 * Draws a one-unit wire sphere at each waypoint in the editor, coloured by route: 1 red, 2 green,
 * 3 blue, any other value yellow.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	public int route = 1;

    void OnDrawGizmos()
    {
        switch (route)
        {
            case 1:
                Gizmos.color = Color.red;
                break;
            case 2:
                Gizmos.color = Color.green;
                break;
            case 3:
                Gizmos.color = Color.blue;
                break;
            default:
                Gizmos.color = Color.yellow;
                break;
        }
        Gizmos.DrawWireSphere(transform.position, 1f);
    }
}
