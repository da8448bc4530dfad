using UnityEngine;

public class AnchorToScreen : MonoBehaviour {

	private float positionZ;
	private float separationX;
	private float separationY;

	private Bounds bounds;

	// Use this for initialization
	void Start () {
	
		// The object keeps its z and the offsets from its position to the top-right edge of its
		// bounds, children included, so that Update keeps all of it inside the corner.
		positionZ = transform.position.z;
		bounds = CalculateBounds(transform, new Bounds(transform.position, Vector3.zero));
		separationX = bounds.max.x - transform.position.x;
		separationY = bounds.max.y - transform.position.y;
	}
	
	private Bounds CalculateBounds(Transform t, Bounds b)
	{
		Bounds bounds = b;
		var r = t.GetComponent<Renderer>();
		if (r != null) 
		{
			bounds.Encapsulate(r.bounds.min);
			bounds.Encapsulate(r.bounds.max);
		}
		
		for(int i=0; i < t.childCount; ++i)
		{
			bounds = CalculateBounds(t.GetChild(i), bounds);
		}
		return bounds;
	}
	
	// Update is called once per frame
	void Update () {

		// Screen width and height map to the top-right corner in world space.
		Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		// The separations are offsets inward from the top-right corner.
		gameObject.transform.position = new Vector3(screenPos.x - separationX, screenPos.y - separationY, positionZ);
	}
}
