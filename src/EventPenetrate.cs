/*
 * Raycast filter that lets clicks through only inside the target RawImage's screen rectangle and
 * blocks them elsewhere on this graphic.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventPenetrate : MonoBehaviour, ICanvasRaycastFilter
{
    public RawImage target;
    public static EventPenetrate Instance;
    private void Awake()
    {
        Instance = this;
    }
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no target, the whole graphic blocks.
        if (target == null)
        {
            return true;
        }
        return !RectTransformUtility.RectangleContainsScreenPoint(target.rectTransform, sp, eventCamera);
    }
    void Start()
    {
    }
}
