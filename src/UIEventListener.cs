using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener added to a UI object by Get. A click fires onClick with the object, onIntClick
/// with the kept i and onDoubleIntClick with the kept i and j.
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void IntDelegate(GameObject go, int i);
    public delegate void DoubleIntDelegate(GameObject go, int i, int j);

    public VoidDelegate onClick;
    public IntDelegate onIntClick;
    public DoubleIntDelegate onDoubleIntClick;

    public int i;
    public int j;

    /// <summary>
    /// Returns the listener on go, adding one if there is none. Its i and j stay as they are.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    /// <summary>
    /// Same as Get(go), then keeps i, with j set to 0.
    /// </summary>
    public static UIEventListener Get(GameObject go, int i)
    {
        return Get(go, i, 0);
    }

    /// <summary>
    /// Same as Get(go), then keeps i and j. A later call on the same object replaces them.
    /// </summary>
    public static UIEventListener Get(GameObject go, int i, int j)
    {
        UIEventListener listener = Get(go);
        listener.i = i;
        listener.j = j;
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
        if (onIntClick != null) onIntClick(gameObject, i);
        if (onDoubleIntClick != null) onDoubleIntClick(gameObject, i, j);
    }
}
