/*
 * Slides this object's texture sideways by speed every frame until Stop; Start stores the instance
 * in the static current.
 */
using UnityEngine;

public class BGScrollerScript : MonoBehaviour
{

    public float speed;
    private float pos = 0;

    private bool started;

    public static BGScrollerScript current;

    // Use this for initialization
    void Start()
    {
        current = this;
        started = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (started)
        {
            pos += speed;
            // Wraps the offset, so 0.98 plus 0.05 gives 0.03.
            if (pos > 1)
                pos -= 1;

            renderer.material.mainTextureOffset = new Vector3(pos, 0, 0);
        }

    }

    public void Stop()
    {
        started = false;
    }
}
