using UnityEngine;
using UnityEngine.UI;

public class SetAni : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the image resizes to each new sprite's native size.
        transform.GetComponent<Image>().SetNativeSize();
    }
}
