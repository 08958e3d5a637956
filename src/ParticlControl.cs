/*
 * Sets a render queue on the materials of the effect's child meshes. Update retries this each
 * frame until at least one material is found, then stops.
 */
using UnityEngine;

public class ParticlControl : MonoBehaviour
{
    private bool m_applied = false;
    private Material[] materials; //粒子材质

    //排序队列
    public int renderQueue = 3000;
    void Update()
    {


        if(m_applied)
        return;
        Apply();
    }

     private void Apply()
    {
        //预设中需要修改材质球的，修改渲染顺序
        //获取特效中所有粒子的材质

       MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
       MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
       // Sized for both lists, so an object carrying both a MeshRenderer and a MeshFilter puts its
       // material in twice.
       materials = new Material[meshRenderers.Length + meshFilters.Length];
         for (int i = 0; i < meshRenderers.Length; i++)
       {
           // Reading .material gives this renderer its own material instance, so the queue change
           // does not reach the shared asset.
           materials[i] = meshRenderers[i].material;
           meshRenderers[i].sortingOrder = 100;//设置粒子材质球的渲染顺序，所有预设中使用的粒子材质球的渲染顺序都一样
       }

       for (int i = 0; i < meshFilters.Length; i++)
       {
           materials[i + meshRenderers.Length] = meshFilters[i].gameObject.GetComponent<Renderer>().material;
       }


       for(int i = 0; i < materials.Length; i++)
       {
           if (materials[i] == null)
               continue;
           materials[i].renderQueue = renderQueue;//遍历特效中的所有材质，设置渲染队列
       }
         if(materials.Length>0)
           m_applied = true;


    }

   


}
