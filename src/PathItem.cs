/*
 * Builds a closed outline polygon around a stroke path that narrows toward its end. SetPoints
 * replaces the path and rebuilds the vertices, which GetPathPoints then returns. The outline runs
 * out along one side of the path, round an end cap, and back along the other side.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathItem
{
	private float stroke;
	private int pointLimit;

	Vector2 startPoint;
	List<Vector2> Path = new List<Vector2>();

	List<Vector2>vertices = new List<Vector2>();
	public float thickness = 2.0f;  
	float endcap = 1f;
	
	public PathItem(Vector2 startPoint, float stroke, int numberOfPoints)
	{
		this.startPoint = startPoint;
		this.stroke = stroke;
		pointLimit = numberOfPoints;
		int arrayVertSize = 2 * pointLimit - 2;
	}
	
	public void AddPoint(float x, float y)
	{
		Path.Add(new Vector2(x,y));
	}
	
	public List<Vector2> GetPathPoints()
	{
		return vertices;
	}
	
	public void SetPoints(List<Vector2> points)
	{
		Path.Clear();
		vertices.Clear();
		Path.AddRange(points);
		populateVertices();
	}
	
	/// <summary>
	/// Direction of vect in radians. Atan is corrected by pi when x is negative, e.g. (-1,1):
	/// atan(-1) = -pi/4, plus pi gives 3pi/4.
	/// </summary>
	public float angle(Vector2 vect){
		if((vect.x == 0) && (vect.y == 0)){
			return 0;
		}
		if(vect.x == 0){
			return (vect.y>0) ? Mathf.PI/2 : -Mathf.PI/2; 
		}
		if((vect.y == 0) && (vect.x<0)){
			return -Mathf.PI;
		}
		float angle = Mathf.Atan(vect.y/vect.x);
		return (vect.x < 0) ? angle + Mathf.PI : angle;
	}
	
	/// <summary>
	/// Puts two points at distance r along the p1-to-p2 direction, offset by plus and minus d to
	/// the side, so they lie either side of p2.
	/// </summary>
	void populateBorderVertices(Vector2 p1, Vector2 p2, float d, ref Vector2 o1, ref Vector2 o2){
		float r = Vector2.Distance(p1, p2);
		Vector2 v = p2 - p1;
		float angle = this.angle(v);
		Vector2 op1 = new Vector2(p1.x + r, p1.y + d);
		Vector2 op2 = new Vector2(p1.x + r, p1.y - d);
		Vector2 ro1 = ccpRotateByAngle(ref op1, ref p1, angle);
		Vector2 ro2 = ccpRotateByAngle(ref op2, ref p1, angle);
		o1.Set(ro1.x, ro1.y);
		o2.Set(ro2.x, ro2.y);
	}
	
	/// <summary>
	/// Rotates v counterclockwise about pivot by angle radians.
	/// </summary>
	public Vector2 ccpRotateByAngle(ref Vector2 v, ref Vector2 pivot, float angle) { 
		Vector2 r = v - pivot;
		Vector2 rotated = new Vector2(r.x, r.y);
		float x = rotated.x;
		float cosa = Mathf.Cos(angle);
		float sina = Mathf.Sin(angle);
		rotated.x = x * cosa - rotated.y * sina + pivot.x;
		rotated.y = x * sina + rotated.y * cosa + pivot.y;
		return rotated;
	}
	
	void populateVertices()
	{
		// The path needs at least two points or Path[1] throws. Its first point is always replaced
		// by the constructor's start point.
		Path[0] = startPoint;

		Vector2 p1 = Path[0];
		Vector2 p2 = Path[1];
		
		Vector2 firstVector = p1 - p2;
		// The first vertex lies beyond p1 by one segment length, e.g. p1 (0,0), p2 (1,0) gives
		// (-1,0).
		Vector2 addVector = new Vector2(p1.x + firstVector.x , p1.y + firstVector.y );
		vertices.Add(addVector);
		
		for(int i = 1; i < Path.Count - 1; i++)
		{
			Vector2 cPoint = Path[i];
			Vector2 nextPoint = Path[i+1];
			Vector2 v1 = cPoint - nextPoint;
			v1.Normalize();
			// Turns the segment direction 90 degrees to get a sideways unit offset.
			v1.Set(-v1.y, v1.x);
			
			// Width tapers linearly along the path. With 5 points, i=1 gives 2*(1-1/5)=1.6, so the
			// offset is 0.8.
			float w = thickness * (1 - (float)(i) / (float)(Path.Count));
			
			float n = (float)i / (float)(Path.Count);
			v1 *= w/2;
		
			
			vertices.Add(new Vector2(cPoint.x + v1.x, cPoint.y + v1.y));
		}
		
		Vector2 preLast = Path[Path.Count - 2];
		Vector2 last = Path[Path.Count - 1];
		// With endcap 1, the tip extends one last-segment length past the last point.
		Vector2 offsetLast = (last - preLast) * endcap;
		vertices.Add(new Vector2(last.x + offsetLast.x, last.y + offsetLast.y));
		
		List<Vector2> vertRevert = new List<Vector2>();
		for(int i = 1; i < Path.Count - 1; i++)
		{
			Vector2 cPoint = Path[i];
			Vector2 nextPoint = Path[i+1];
			Vector2 v1 = cPoint - nextPoint;
			v1.Normalize();
			v1.Set(-v1.y, v1.x);
			
			float w = thickness * (1 - (float)(i) / (float)(Path.Count));
			
			int perc = Path.Count / 100 * 100;
			float n = (float)i / (float)(Path.Count);
			v1 *= w/2;
			// Negated to place this side's vertices opposite the first side.
			v1 *= -1.0f;
			vertRevert.Add(new Vector2(cPoint.x + v1.x,cPoint.y + v1.y));
		}
		
		// Reversed so the outline walks back from tail to head, closing the ring.
		vertRevert.Reverse();
		
		for(int i = 0; i < vertRevert.Count; i++)
		{ 
			vertices.Add(vertRevert[i]);
		}
	}
}
