/*
 * Full-screen image effect that passes each frame through a material built lazily from curShader,
 * giving it a sample distance and a strength that Update fades linearly to zero; Enable restarts
 * the fade over a given duration, and without a shader the frame is copied unchanged.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class LateEffects : MonoBehaviour {
    public Shader curShader;
    private Material curMaterial;

    private float d=0f;

    public float fSampleDist = 0.8f;
    public float fSampleStrength = 3f;
    private float tmpSampleStrength = 3f;//当前动态状态下的光照强度

    private float t = 3f;//过程总时长

    public Material material {
        get {
            if (curMaterial==null) {
                 curMaterial = new Material(curShader);
                 curMaterial.hideFlags = HideFlags.HideAndDontSave;
                d=0f;
          }
          return curMaterial;
        }
    }

    /// <summary>
    /// Restarts the fade at full strength; the fade then lasts continueTime seconds.
    /// </summary>
    public void Enable(float continueTime)
    {
        t = continueTime;
        tmpSampleStrength = fSampleStrength;
        d = 0f;
    }

    void Start () {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false; 
            return;
        }
        if (curShader != null) {
            if (!curShader.isSupported)
            {
                enabled = false;
            }
        } 
    }
	
	
    void OnRenderImage( RenderTexture sourceTexture, RenderTexture destTexture){
        if(curShader!=null){
            material.SetFloat("fSampleDist", fSampleDist);
            material.SetFloat("fSampleStrength",tmpSampleStrength);            
            Graphics.Blit(sourceTexture, destTexture, material);
        }else{
            Graphics.Blit(sourceTexture, destTexture); 
        }
    }

    private void Update()
    {
        float a = 0;

        d += Time.deltaTime;
        float b =d/t;
        // Strength falls linearly and stays at zero once d passes t; e.g. fSampleStrength 3 and t
        // 3 give b 0.5 and strength 1.5 after 1.5 s.
        tmpSampleStrength= Mathf.Lerp(fSampleStrength,a,Mathf.Clamp(b,0,1));
    }


   void OnDisable(){
        if(curMaterial){
            DestroyImmediate(curMaterial); 
        } 
    }
}
