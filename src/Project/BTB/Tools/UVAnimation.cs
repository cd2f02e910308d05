/*
 * Plays a sprite-sheet animation by shifting the material's main texture offset across a grid of
 * uvAnimationTileX by uvAnimationTileY frames; a framesPerSecond of zero instead shows one random
 * frame chosen at start.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
    public bool randIndex = false;
	public int uvAnimationTileX = 24; 
	public int uvAnimationTileY = 1; 
	public float framesPerSecond = 15; 
	// Use this for initialization
	void Start ()
    {
        if (framesPerSecond == 0)
        {
            // Integer Random.Range excludes its upper bound, so the frame is between 1 and the
            // tile count minus one.
            int rand_index = Random.Range(1, uvAnimationTileX * uvAnimationTileY);
            SetOffset(rand_index);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (framesPerSecond <= 0)
        {
            return;
        }
        int tmp = 1;
        if (randIndex)
        {
            tmp = Random.Range(1, uvAnimationTileX * uvAnimationTileY);
        }
		int index = (int)(Time.time * tmp * framesPerSecond);
        SetOffset(index);
	}

    void SetOffset(int index)
    {
        index = index % (uvAnimationTileX * uvAnimationTileY); 
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY); 
        var uIndex = index % uvAnimationTileX; 
        var vIndex = index / uvAnimationTileX; 
        // With 24 by 1 tiles, index 30 wraps to 6, giving size (1/24, 1) and offset (0.25, 0);
        // rows count down from the texture's top.
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y); 
        renderer.material.SetTextureOffset("_MainTex", offset); 
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
