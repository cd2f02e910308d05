/*
 * Scrolls the main and bump texture offsets of the renderer's shared material each frame, moving
 * each offset by its speed times the frame time.
 */
using UnityEngine;

public class WaterFlow : MonoBehaviour
{
	
	private bool bSet;
	
	private float mainTexU;
	private float mainTexV;
	private float bumpMapU;
	private float bumpMapV;
	
	public Vector2 mainTex = new Vector2(0f,0f);
	public Vector2 bumpMap = new Vector2(0.05f,0.05f);
	
	private float maxF=100f;
// Use this for initialization
	void Start ()
	{
    
	}
	
	// Update is called once per frame
	void Update ()
	{
        mainTexU+=Time.deltaTime*mainTex.x;
        mainTexV+=Time.deltaTime*mainTex.y;
        
        // An offset above 100 snaps back to 0; e.g. a bump speed of 0.05 reaches it after 2000 s.
        if(mainTexU>maxF){
          mainTexU = 0f;
          }
        if(mainTexV>maxF){
          mainTexV = 0f;
          }
          
          bumpMapU+=Time.deltaTime*bumpMap.x;
          bumpMapV+=Time.deltaTime*bumpMap.y;
          
        if(bumpMapU>maxF){
          bumpMapU = 0f;
          }
          
        if(bumpMapV>maxF){
          bumpMapV = 0f;
          }
          
	    if ((bool)renderer) {
            // sharedMaterial changes the asset, so every object using it scrolls together.
            renderer.sharedMaterial.SetTextureOffset("_MainTexEXT", new Vector2(mainTexU, mainTexV));
            renderer.sharedMaterial.SetTextureOffset("_BumpMap", new Vector2(bumpMapU, bumpMapV));
            
        }
	    
	 
       
	}
}
