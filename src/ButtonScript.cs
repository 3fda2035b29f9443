/*
 * Gives clickable sprites a press effect: on each left click it raycasts at the cursor and, if the
 * hit object shares this object's tag, briefly sinks and dims this object.
 */
using UnityEngine;
using System.Collections;

public class ButtonScript : MonoBehaviour
{

    IEnumerator ShiftDown(float time)
    {
        transform.localPosition += Vector3.down * 0.05f;
        transform.renderer.material.color = new Color(1f, 1f, 1f, 0.8f);

        yield return new WaitForSeconds(time);

        transform.localPosition += Vector3.up * 0.05f;
        transform.renderer.material.color = new Color(1f, 1f, 1f, 1f);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject go = GetClickedGameObject();

            // The match is by tag, not by object, so every button carrying the clicked tag reacts
            // to one click.
            if (go != null && go.transform.tag == transform.tag)
            {
                StartCoroutine(ShiftDown(0.1f));
            }
        }
    }

    GameObject GetClickedGameObject()
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.collider != null)
        {
            return hit.collider.gameObject;
        }
        else
        {
            return null;
        }
    }
}
