/*
 * Loads a same-named material and texture from the Res folders under Resources; OnDestroy unloads
 * both.
 */
using UnityEngine;

public class ResNode
{
    public string strName;
    public Object material;
    public Object texture;
    public ResNode(string name)
    {
        strName = name;
        material = Resources.Load("Res/Materials/" + name);
        texture = Resources.Load("Res/Texture/" + name);
    }
    public void OnDestroy()
    {
        Resources.UnloadAsset(material);
        Resources.UnloadAsset(texture);
    }
}
