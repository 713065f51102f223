/*
 * Gives UI press feedback. Any mouse press or first-touch press over a UI element tweens ga to 0.8
 * scale over 0.5 s, and the pointer entering this object snaps ga to 0.3.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class finger : MonoBehaviour,IPointerEnterHandler 
{
    public static finger Instance;
    public GameObject ga;
        
        private void Awake()
        {
        Instance = this;
    }
    //当从产品界面回到home界面的时候，产品大图标缩小回来
    public void SetWindow(GameObject g)
    {
        // Starting from 0.3 makes the icon grow back to full size over 0.3 s instead of jumping.
        g.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        g.transform.DOScale(new Vector3(1, 1,1), 0.3f);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Pointer Enter..");
        ga.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)||
            (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            if(EventSystem.current.IsPointerOverGameObject())
            ga.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f);
        }
    }
}
