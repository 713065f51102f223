/*
 * Drops the object along its own up axis at 300 units/s. Below local y -350 it returns to the
 * position saved in Start and hides itself for reuse.
 */
using UnityEngine;

public class gameMove : MonoBehaviour
{
    Vector3 record;
    void Start()
    {
        record = this.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.localPosition -= this.transform.up * 300 * Time.deltaTime;
        if (this.transform.localPosition.y < -350)
        {
            this.transform.localPosition = record;
            this.gameObject.active = false;
        }
    }
}
