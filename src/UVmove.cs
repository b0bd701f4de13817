/*
 * Scrolls the material's vertical texture offset by speed every physics step, so the scroll rate
 * follows the fixed timestep.
 */
using UnityEngine;

public class UVmove : MonoBehaviour {
    public float speed;
    float sp;
    Material m;
    bool i;

    void Start () {
        m = GetComponent<Renderer>().material;
    }
	
	void FixedUpdate () {
        sp += speed;
        m.mainTextureOffset = new Vector2(m.mainTextureOffset.x, sp);
        
    }
}
