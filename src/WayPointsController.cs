/*
 * Registers itself with LevelManager. In Awake it turns each route's child transforms into a list
 * of 2D points sorted by ascending x. GetRouteNextWPFrom returns the first point ahead of a given
 * position on a route, and assignARoute picks a random route index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WayPointsController : MonoBehaviour
{
	public List<Transform> routes;
	private Dictionary<int, List<Vector2> > routesWayPoints;

	private List<Vector2> routeWPs;
	
	void Awake()
	{
		LevelManager.Instance.wayPointCont = this;

		routesWayPoints = new Dictionary<int, List<Vector2>>();
		for (int i = 0; i < routes.Count; i++)
		{
			Transform route = routes[i];
			List<Vector2> list = new List<Vector2>(route.childCount);

			for (int j = 0; j < route.childCount; ++j)
			{
				list.Add(route.GetChild(j).position);
			}

			list.Sort(comparator);

			routesWayPoints.Add(i, list);
		}
	}

	public Vector2 GetRouteNextWPFrom(Vector2 pos, int routeNum)
	{
		// routeNum must be a valid index, such as one from assignARoute. With points at x 2, 6 and
		// 9 and pos.x = 5, this returns the point at 6; past the last point it returns
		// Vector2.zero.
		routeWPs = routesWayPoints[routeNum];
		for (int i = 0; i < routeWPs.Count; ++i)
		{
			if (routeWPs[i].x > pos.x)
			{
				return routeWPs[i];
			}
		}
		return Vector2.zero;
	}
	
	public int assignARoute()
	{
		return Random.Range(0, routes.Count);
	}

	#region comparator

	private DistanceComparator comparator = new DistanceComparator();

	private class DistanceComparator : Comparer<Vector2>
	{
		public override int Compare(Vector2 a, Vector2 b)
		{
			return a.x.CompareTo(b.x);
		}
	}

	#endregion comparator
}
