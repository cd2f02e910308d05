/*
 * On low-quality settings, swaps each direct child's shared-material shader for the variant named
 * with a _NoAlpha suffix, when Shader.Find can locate one. The original shader names are recorded
 * per object, and OnDestroy looks them up again and restores them. Because sharedMaterial is
 * changed, every renderer using that material is affected while this component lives. Children
 * without a MeshRenderer or material, or with no matching variant, are left untouched.
 */
using UnityEngine;
using System.Collections.Generic;


public class shaderChange : MonoBehaviour
{
    //描述　使用Shader的场景会有GPU设置区分，如果是低档的GPU，那么使用的Shader非常简易，屏蔽掉Alpah通道
    //使用该类会将使用中的Shader替换为没有Alpha的Shader，如果Shader不存在将不会替换。当脚本退出之后，Shader会自动返回

    private Dictionary<GameObject, string> _baseShaderName;//记录之前的Shader名字，OnDestroy的时候恢复之前的Shader

    // Use this for initialization
    void Start()
    {
        // Created on every Start, even when quality is not Low, so the restore loop finds an empty
        // dictionary.
        _baseShaderName = new Dictionary<GameObject, string>();
        if (GodBLL.quality == Enum_Quality.Low)
        {
            // Enumerating the transform visits only direct children; deeper descendants are not
            // changed.
            foreach (Transform child in this.transform)
            {
                ChangeMaterial(child.gameObject);
            }
        }
       
    }

    //逻辑
    private void getShaderName(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }
        //检测是否具有MeshRenderer组件或Material
        MeshRenderer mesh = obj.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (null == mesh)
        {
            return;
        }
    }
    //逻辑
    private void ChangeMaterial(GameObject obj)
    {
        if (null == obj)
        { 
            return ;
        }
        //检测是否具有MeshRenderer组件或Material
        MeshRenderer mesh = obj.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (null == mesh)
        {
            return;
        }
        if (null == mesh.sharedMaterial)
        {
            return;
        }
         Shader alt = Shader.Find(mesh.sharedMaterial.shader.name + "_NoAlpha");
        if (null != alt)
        {
            // The original name is recorded only when a replacement exists, so OnDestroy restores
            // only the objects that were actually changed.
            _baseShaderName.Add(obj, mesh.sharedMaterial.shader.name);
            mesh.sharedMaterial.shader = alt;
        }
    }
    //逻辑
    private void ChangeMaterial(GameObject obj, string name)
    {
        if (null == obj)
        {
            return;
        }
        //检测是否具有MeshRenderer组件或Material
        MeshRenderer mesh = obj.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (null == mesh)
        {
            return;
        }
        // The restore looks up the shader by its recorded name; if it cannot be found, the current
        // shader stays.
        Shader alt = Shader.Find(name);
        if (null != alt && null != mesh.sharedMaterial)
        {
            mesh.sharedMaterial.shader = alt;
        }
    }

    //恢复之前的Shader
    void OnDestroy()
    {
        foreach (GameObject key in _baseShaderName.Keys)
        {
            ChangeMaterial(key, _baseShaderName[key]);
        }
    }
}
