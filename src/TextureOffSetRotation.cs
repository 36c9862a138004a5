/*
 * Scrolls this renderer's main texture vertically every frame, and crain.accelFwd picks the
 * direction and speed.
 */
using UnityEngine;

public class TextureOffSetRotation : MonoBehaviour {
	
	public float scrollSpeed = 100.0f;
	public VehicleControl crain;
	public Renderer rend;
	
	void Start(){
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update() {

		float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, -offset));

        // At time 0.5 with scrollSpeed 100, accelFwd 1 gives -50, -1 gives 50, and any other value
        // gives 1, because the last branch ignores scrollSpeed.
        if (crain.accelFwd == 1)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(0,-offset));
        }
        else if (crain.accelFwd == -1)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(0,offset));
        }
        else
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(0, 2 *Time.time));
        }
	}
}
