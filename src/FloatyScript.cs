using UnityEngine;

public class FloatyScript : MonoBehaviour {

    private Vector3 origPos;

    private bool up = true;

    void Start()
    {
        // The bob centre is fixed at Start, in the parent's space, so the bob follows a moved parent.
        origPos = transform.localPosition;
    }

    /// <summary>
    /// Bobs within origPos.y ±0.02 at 0.001 per physics step, about 40 steps each way. X and z stay
    /// pinned to the start position.
    /// </summary>
    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (transform.localPosition.y < origPos.y + 0.02f && up)
            {
                transform.localPosition = new Vector3(origPos.x, transform.localPosition.y + 0.001f, origPos.z);
            }
            else
            {
                up = false;
            }

            if (transform.localPosition.y > origPos.y - 0.02f && !up)
            {
                transform.localPosition = new Vector3(origPos.x, transform.localPosition.y - 0.001f, origPos.z);
            }
            else
            {
                up = true;
            }
        }
    }
}
