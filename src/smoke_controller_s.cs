/*
 * Spawns the smoke prefab every 50 fixed steps at this object's position, shifted up or down by a
 * random amount and turned 110 degrees about Y.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class smoke_controller_s : MonoBehaviour
{
    public GameObject smoke;

    private int rel = 0;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        this.rel += 1;
        if (this.rel == 50)
        {
            this.rel = 0;
            // Random.value lies between 0 and 1, so the y offset ranges from -20 to +20; a value
            // of 0.25 gives -10.
            UnityEngine.Object.Instantiate(this.smoke, base.transform.position + new Vector3(0, -20 + UnityEngine.Random.value * 40, 0), Quaternion.Euler(0, 110, 0));
        }
    }
}
