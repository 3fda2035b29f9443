using UnityEngine;

public class FloatyScript : MonoBehaviour {

    private Vector3 origPos;

    private bool up = true;

    void Start()
    {
        // The bob centre is fixed at Start; a later move snaps back on x and z.
        origPos = transform.position;
    }

    /// <summary>
    /// Bobs within origPos.y ±0.02 at 0.001 per physics step, about 40 steps each way. X and z stay
    /// pinned to the start position.
    /// </summary>
    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (transform.position.y < origPos.y + 0.02f && up)
            {
                transform.position = new Vector3(origPos.x, transform.position.y + 0.001f, origPos.z);
            }
            else
            {
                up = false;
            }

            if (transform.position.y > origPos.y - 0.02f && !up)
            {
                transform.position = new Vector3(origPos.x, transform.position.y - 0.001f, origPos.z);
            }
            else
            {
                up = true;
            }
        }
    }
}
