/*
 * Shows a saved-money amount and runs a collect pass that flies a red bag to a target over one
 * second, then adds saveMoneyWithdraw into DataManager.TotalRedBag, zeroes it and saves locally.
 * checkBut with code 2 starts that pass and swaps to the grey button, and code 1 restores the live
 * button. Update starts code 2 itself at midnight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SaveMoney : MonoBehaviour
{
    public GameObject m_Save_But;
    public GameObject m_Save_ButGrey;
    public Text saveMoneyText;
    public GameObject RedBag;
    public GameObject RedBag_end;

    private Vector3 v;
    private System.DateTime collectDay;

    void Awake()
    {
        // Capturing the start position once lets every fly begin from the same spot, even after an
        // earlier tween moved the bag.
        v = RedBag.transform.localPosition;
    }

    private void OnEnable()
    {
        // Removing before adding keeps repeated enables from registering checkBut twice.
        UIEventListener.Get(m_Save_But, 2).onIntClick -= checkBut;
        UIEventListener.Get(m_Save_But, 2).onIntClick += checkBut;
    }

    public void checkBut(GameObject g, int i)
    {
        switch (i)
        {
            case 1:
                m_Save_But.active = true;
                m_Save_ButGrey.active = false;
                break;
            case 2:
                redBagFly();
                m_Save_But.active = false;
                m_Save_ButGrey.active = true;
                NorroBexCallback.Instance.eventRidPost("100801", 1);
                break;
            default:
                break;
        }
    }

    public void redBagFly()
    {
        RedBag.transform.localPosition = v;
        RedBag.active = true;
        RedBag.transform.DOMove(RedBag_end.transform.position, 1);
        StartCoroutine(ee());
    }

    public IEnumerator ee()
    {
        // The one-second wait matches the DOMove duration, so the amount moves as the bag arrives.
        yield return new WaitForSeconds(1);
        // For example, a total of 5 and a withdraw of 3 give a total of 8 and a withdraw of 0.
        DataManager.TotalRedBag += DataManager.saveMoneyWithdraw;
        DataManager.saveMoneyWithdraw = 0;
        RedBag.active = false;
        RecordJson.Instance.SaveToLocal();
        StopAllCoroutines();
    }

    public void Update()
    {
        // Shows the pending withdraw amount while the live button is visible, and saveMoney while
        // the grey one is.
        if (m_Save_But.active)
        {
            saveMoneyText.text = DataManager.saveMoneyWithdraw.ToString();
        }
        else
        {
            saveMoneyText.text = DataManager.saveMoney.ToString();
        }
        if (System.DateTime.Now.Hour==0)
        {
            // Update runs every frame, so within second 00:00:00 this is reached several times;
            // collectDay lets only the first of them start the fly-and-collect pass.
            if (System.DateTime.Now.Minute==0)
            {
                if (System.DateTime.Now.Second==0 && collectDay != System.DateTime.Now.Date)
                {
                    collectDay = System.DateTime.Now.Date;
                    checkBut(null,2);
                }
            }
        }
    }
}
