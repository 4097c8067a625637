/*
 * Copies my_camera's rotation every frame so this object stays turned the same way as the camera.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class title_s : MonoBehaviour
{
    public GameObject my_camera;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        base.transform.rotation = this.my_camera.transform.rotation;
    }
}
