/*
 * Applies col01 as the _Color of obj01's material, always forcing full opacity, at Start and
 * whenever setColor(Color) is called.
 */
using UnityEngine;

public class starChangeColor : MonoBehaviour {

    public GameObject obj01;
    public GameObject obj02;
    public GameObject obj03;

    private float f;
    public Color col01 = new Color(1, 1, 1, 1);
    public Color col02 = new Color(1, 1, 1, 1);
    public Color col03 = new Color(1, 1, 1, 1);

    private void setColor()
    {
        // Alpha is forced to 1, so a passed color of (1, 0, 0, 0.5) is applied as (1, 0, 0, 1).
        col01.a = 1;
        if (obj01 != null)
        {
            // Reading renderer.material gives this object its own material instance, so other
            // objects sharing the material are unaffected.
            obj01.renderer.material.SetColor("_Color", col01);
        }
    }
    public void setColor(Color colXX)
    {
        col01 = colXX;
        setColor();
    }
	// Use this for initialization
	void Start () {
        setColor();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
