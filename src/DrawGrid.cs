/*
 * Draws an editor gizmo grid of 100 horizontal and 100 vertical lines, gridSize apart and centred
 * on the origin, and allows bullets to be fired once the scene starts.
 */
using UnityEngine;

public class DrawGrid : MonoBehaviour 
{
	public float gridSize = 1.0f;
	public Color gridColor = new Color(1.0f,0.0f,0.0f,0.5f);
    
    void Start()
    {
        ProjectileManager.canShootBullet = true;
    }
	
	void OnDrawGizmos () 
	{ 
		float xSpacing = 100.0f;
		float ySpacing = 100.0f;

		// Starts half a cell below the top so the lines sit symmetrically: with gridSize 1 the
		// first line is at 49.5 and the hundredth at -49.5.
		float x = (gridSize * 100.0f / 2.0f) - (gridSize * 0.5f);
		
		Gizmos.color = gridColor;
		
		for(int i = 0; i < 100; i++)
		{
			Gizmos.DrawLine(new Vector3(-xSpacing,x,0), new Vector3(xSpacing,x,0));
			x -= gridSize;
		}
		
		float y = (gridSize * 100.0f / 2.0f) - (gridSize *  0.5f);
		
		for(int i = 0; i < 100; i++)
		{
			Gizmos.DrawLine(new Vector3(y,-ySpacing,0), new Vector3(y,ySpacing,0));
			y -= gridSize;
		}
	}
}
