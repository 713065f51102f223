/*
 * Drives the startup agreement screen: Bg is shown in Awake, and isagree acts on the player's
 * choice. The choice either fills a loading slider and then hides Bg, quits, or shows the
 * agreement panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class getWindow : MonoBehaviour
{
    public GameObject Bg;
    public GameObject m_agree;
    public GameObject m_Noagree;
    public GameObject but_yisi;
    public GameObject but_xieyi;
    public GameObject m_xieyi;
    public GameObject m_yisi;
    public Slider m_SliderValue;
    public static getWindow Instance;
    void Awake()
    {
        Instance = this;
        Bg.SetActive(true);
    }

    void Start()
    {
    }

    void Update()
    {
    }
    //_index：1:已同意 2：不同意 3：弹出协议 4：弹出隐私协议
    public void isagree(int i)
    {
        switch (i)
        {
            case 1:
                // jsonChange calls this with 1 once the configuration data is loaded.
                setSlider();
                break;
            case 2:
                Quit();
                break;
            case 3:
                m_xieyi.SetActive(true);
                break;
            case 4:
                break;
        }
    }
    public void setSlider()
    {
        m_SliderValue.gameObject.active = true;
        StartCoroutine(IsetSlider());
    }
    IEnumerator IsetSlider()
    {
        // Ten steps of 0.1 every 0.2 s add 1.0 to the slider over about 2 s, and only then is Bg
        // hidden.
        int i = 0;
        while (i < 10)
        {
            i++;
            yield return new WaitForSeconds(0.2f);
            m_SliderValue.value += 0.1f;
        }
        Bg.SetActive(false);
    }
    // Update is called once per frame
    void LateUpdate()
    {

    }
    public void Quit()
    {
        Application.Quit();
    }
}
