/*
 * Spawns a copy of the smoke prefab at this object's position, turned 110 degrees about Y, once
 * every 100 fixed steps, which is every 2 seconds at Unity's default 0.02 s step.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class smoke_controller2_s : MonoBehaviour
{
    public GameObject smoke;

    private int rel = 0;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        this.rel += 1;
        if (this.rel == 100)
        {
            this.rel = 0;
            UnityEngine.Object.Instantiate(this.smoke, base.transform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 110, 0));
        }
    }
}
