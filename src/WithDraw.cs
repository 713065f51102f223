/*
 * Builds the cash withdrawal tier list from the "Withdraw" array of a LitJson payload: one prefab
 * row per entry under m_Content, showing Money in yuan and wired by its is_with_draw state.
 * Withdrawn rows, marked by an active haveDraw child, are moved to the end once right after
 * building and again every frame by Update. Clicks call NorroBexCallback.Instance, and an unlocked
 * tier first checks its amount against DataManager.TotalRedBag.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithDraw : MonoBehaviour
{
    /// <summary>
    /// Every child needs a haveDraw child, or the reordering lookups throw.
    /// </summary>
    public GameObject m_Content;
    public Text day;
    /// <summary>
    /// Overwritten in each Awake, so with several instances it holds the last one to wake.
    /// </summary>
    public static WithDraw Instance;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // As in PersonWelfare, withdrawn rows are pushed to the last slot each frame, in their order.
        int h = m_Content.transform.childCount;
        int moved = 0;
        for (int i = 0; i < h - moved; i++)
        {
            if (m_Content.transform.GetChild(i).Find("haveDraw").gameObject.active == true)
            {
                m_Content.transform.GetChild(i).SetSiblingIndex(h - 1);
                moved++;
                i--;
            }
        }
    }

    public void InitWithDraw(LitJson.JsonData dataW)
    {
        Debug.Log("初始化提现子物体数量" + dataW["Withdraw"].Count);
        for (int i = 0; i < dataW["Withdraw"].Count; i++)
        {

            GameObject gameObject = Instantiate(Resources.Load<GameObject>("Prefab/withDP/withDrawPretab"), m_Content.transform);

            string money_str = dataW["Withdraw"][i]["Money"].ToString();
            // Money "50" parses to 50 and shows as "0.5元".
            double dMoney = float.Parse(money_str);
            money_str = (dMoney / 100d).ToString();
            gameObject.name = "withDraw" + i;
            gameObject.transform.Find("Image/Text").GetComponent<Text>().text = money_str + "元";

            string lookAdNum = "0";
            // Event id per row is 101101 plus the index, so the second entry sends 101102. It and
            // with_draw_id are captured per iteration by the click handlers.
            int rid = 101101 + i;
            string with_draw_id = dataW["Withdraw"][i]["id"].ToString();
            if (dataW["Withdraw"][i].Keys.Contains("look_num"))
            {
                lookAdNum =dataW["Withdraw"][i]["look_num"].ToString();
            }
            // Every row starts with the "提现" label; each state below adjusts the text and
            // handlers.
            Button drawBtn = gameObject.transform.Find("drawButton").GetComponent<Button>();
            drawBtn.transform.Find("Text").GetComponent<Text>().text = "提现";
            // Without is_with_draw the row falls to the else branch. With an unlisted value it
            // keeps the plain button and gets no handler.
            if (dataW["Withdraw"][i].Keys.Contains("is_with_draw"))
            {
                if (dataW["Withdraw"][i]["is_with_draw"].ToString() == "1")
                {
                    drawBtn = gameObject.transform.Find("drawButton").GetComponent<Button>();
                    drawBtn.gameObject.SetActive(false);
                    // Withdrawn rows show haveDraw, which the reordering uses.
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = "";
                    gameObject.transform.FindChild("haveDraw").gameObject.SetActive(true);
                }
                else if (dataW["Withdraw"][i]["is_with_draw"].ToString() == "0")
                {
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = "<color=#FFA800>可立即提现</color>";
                    drawBtn.onClick.RemoveAllListeners();
                    drawBtn.onClick.AddListener(delegate
                    {
                        // The yuan amount times 10000 must not exceed DataManager.TotalRedBag:
                        // Money "50" gives "0.5", which needs a balance of at least 5000. The tag
                        // sent is Money times 100, here "Withdraw_5000".
                        if (float.Parse(money_str) * 10000 <= DataManager.TotalRedBag)
                        {
                            NorroBexCallback.Instance.getGameWithDraw(with_draw_id, "Withdraw_" + (dMoney * 100d).ToString());
                            NorroBexCallback.Instance.eventRidPost(rid.ToString());
                        }
                        else
                        {
                            NorroBexCallback.Instance.showToast("红包余额不足");
                        }

                    });
                }
                else if (dataW["Withdraw"][i]["is_with_draw"].ToString() == "-2")
                {
                    string showText = "达到" + dataW["Withdraw"][i]["Level"].ToString() + "级可立即提现";
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = showText;
                    drawBtn.onClick.RemoveAllListeners();
                    drawBtn.onClick.AddListener(delegate
                    {
                        NorroBexCallback.Instance.showToast(showText);
                    });
                }
                else if (dataW["Withdraw"][i]["is_with_draw"].ToString() == "-1")
                {
                    // Rich text with the watched count in red: look_num 1 and Video 3 show a red 1
                    // over 3.
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = "观看<color=red>" + lookAdNum + "</color>/" + dataW["Withdraw"][i]["Video"] + "个广告提现";
                    drawBtn.onClick.RemoveAllListeners();
                    drawBtn.onClick.AddListener(delegate
                    {
                        // The reward video gets the same Withdraw_ tag as a direct withdrawal of
                        // this tier.
                        NorroBexCallback.Instance.playNowRewardVideo(false, "Withdraw_" + (dMoney * 100d).ToString());
                    });
                }
                else if (dataW["Withdraw"][i]["is_with_draw"].ToString() == "-3")
                {
                    string showText = "累计登录" + dataW["Withdraw"][i]["Day"] + "天可提现";
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = showText;
                    drawBtn.onClick.RemoveAllListeners();
                    drawBtn.onClick.AddListener(delegate
                    {
                        NorroBexCallback.Instance.showToast(showText);
                    });
                }

            }
            else
            {
                // Entries without is_with_draw are locked behind the previous tier and only show a
                // toast.
                gameObject.transform.Find("drawButton/Text").GetComponent<Text>().text = "提现";
                gameObject.transform.Find("drawText").GetComponent<Text>().text = "<color=#5a5a5a>提现上一档后即可提现</color>";
                Button btn = gameObject.transform.Find("drawButton").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(delegate
                {
                    NorroBexCallback.Instance.showToast("提现上一档位，可立即提现");
                });
            }
        }
        // Uses the tier count, not childCount, as the target index and the number of rows looked
        // at. Rows from an earlier call stay ahead of it; Update sorts them all on the next frame.
        int h = dataW["Withdraw"].Count;
        Debug.Log("子物体数量" + h);
        int moved = 0;
        for (int i = 0; i < h - moved; i++)
        {
            if (m_Content.transform.GetChild(i).Find("haveDraw").gameObject.active == true)
            {
                m_Content.transform.GetChild(i).SetSiblingIndex(h - 1);
                moved++;
                i--;
            }
        }
    }



}
