/*
 * Makes the target follow this object on screen every frame. It projects this object's world
 * position to screen space with the game camera, then maps that point back into the world with the
 * UI camera. The cameras and a default target come from GRM.instance, and a frame is skipped while
 * any of them is missing.
 */
using UnityEngine;

public class UI_Pos : MonoBehaviour
{
    public Transform target;


    Camera gameCam;
    Camera uiCam;

    void Update()
    {

        if (gameCam == null || uiCam == null)
        {
            gameCam = GRM.instance.gameCam;
            uiCam = GRM.instance.uiCam;
        }

        //判断摄像机是否有效
        if (gameCam == null || uiCam == null)
        {
            return;
        }


        if (target == null)
        {
            target = GRM.instance.ui_jingdu;
            if (target == null)
            {
                return;
            }
        }

        //得到目标物体的屏幕坐标  
        Vector3 sceneVec = gameCam.WorldToScreenPoint(transform.position);
        //得到新的坐标    
        sceneVec.z = 0;
        //将获得的new屏幕坐标设为target的坐标    
        target.position = uiCam.ScreenToWorldPoint(sceneVec);
    }
}
