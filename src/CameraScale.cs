/*
 * Sets the orthographic size to 3.2 × height/width × 16/9, which keeps the visible width of a 16:9
 * screen; 1920×1080 gives 3.2.
 */
using UnityEngine;
using System;

public class CameraScale : MonoBehaviour {

    void Start()
    {
        float width = Screen.width / Screen.height;
        float orthographicSize = 3.2f * Convert.ToSingle(Screen.height) / Convert.ToSingle(Screen.width) * 16f /9f; 
        Camera cam = gameObject.GetComponent<Camera>();
        if (cam != null)
        {
            cam.orthographicSize = orthographicSize;
        }
        
    }
    
    
}
