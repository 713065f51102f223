/*
 * Builds the invite-friend reward list from a JSON payload. Each element of the "Friends" array
 * becomes a prefab instance under m_Content. Its labels, progress slider and withdraw button are
 * filled according to which of the keys is_with_draw and invite_num the element carries. Button
 * clicks hand off to NorroBexCallback.Instance, either to request a withdrawal or to open a share.
 * SetPos is a coroutine that later moves rows showing the withdrawn label to the end of the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InviteFriend : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitFriendList()
	{
	}

	/// <summary>
	/// Expects dataF["Friends"] to be an array whose elements carry Money, FriendsNum and id. Rows
	/// are only added, so a second call leaves the earlier rows under m_Content.
	/// </summary>
	public void InitFriendList(JsonData dataF)
	{
		for (int i = 0; i < dataF["Friends"].Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Friend/invitePrefab"), this.m_Content.transform);
			string text = string.Concat(dataF["Friends"][i]["Money"]);
			// Money is divided by 100 for display, e.g. "150" shows as "1.5". The click handlers
			// compare the undivided integer with 1000.
			text = (float.Parse(text) / 100f).ToString();
			gameObject.name = "Friend" + i.ToString();
			string with_draw_id = string.Concat(dataF["Friends"][i]["id"]);
			// Per-row event id posted after a withdraw request: row 0 gives 101201, row 2 gives
			// 101203.
			int rid = 101201 + i;
			gameObject.transform.Find("tipText").GetComponent<Text>().text = string.Concat(new object[]
			{
				"邀请",
				dataF["Friends"][i]["FriendsNum"],
				"位好友  <color=red>领",
				text,
				"元</color>"
			});
			gameObject.transform.Find("showText").GetComponent<Text>().text = text + "元";
			// Three cases by key. If is_with_draw is present, its state code decides. Otherwise,
			// if invite_num is present, the count alone decides. Otherwise the row shows zero
			// progress and an invite button.
			if (((IDictionary)dataF["Friends"][i]).Contains("is_with_draw"))
			{
				gameObject.transform.FindChild("inviteScrollbar/Sliding Area/slidingText").GetComponent<Text>().text = string.Concat(new object[]
				{
					string.Concat(dataF["Friends"][i]["invite_num"]),
					"/",
					dataF["Friends"][i]["FriendsNum"]
				});
				// Fill is invite_num over FriendsNum, e.g. 3 of 5 gives 0.6.
				gameObject.transform.FindChild("inviteScrollbar").GetComponent<Slider>().value = float.Parse(string.Concat(dataF["Friends"][i]["invite_num"])) / float.Parse(string.Concat(dataF["Friends"][i]["FriendsNum"]));
				// State "1" shows the withdrawn label and disables the button, "0" sets up a
				// withdraw handler, and "-1" wires the share action. Any other value leaves the
				// prefab's button as it is.
				if (string.Concat(dataF["Friends"][i]["is_with_draw"]) == "1")
				{
					Button component = gameObject.transform.Find("withDrawButton").GetComponent<Button>();
					component.transform.Find("friendBtnText").GetComponent<Text>().text = "已提现";
					component.image.sprite = Resources.Load<Sprite>("Texture/Friend/提现");
					component.enabled = false;
				}
				else if (string.Concat(dataF["Friends"][i]["is_with_draw"]) == "0")
				{
					gameObject.transform.Find("withDrawButton").GetComponent<Button>().transform.Find("friendBtnText").GetComponent<Text>().text = "提现";
					Button inviteBtn = gameObject.transform.Find("withDrawButton").GetComponent<Button>();
					inviteBtn.onClick.RemoveAllListeners();
					inviteBtn.enabled = true;
					// inviteBtn, num, with_draw_id and rid are declared inside the loop, so each
					// row's handler captures its own values rather than the last row's.
					int num = int.Parse(string.Concat(dataF["Friends"][i]["Money"]));
					inviteBtn.onClick.AddListener(delegate()
					{
						inviteBtn.enabled = false;
						// A raw Money of 1000 or more calls getInviteFriendWithDraw without a row
						// id. Smaller amounts send this row's id with the "Friends" tag and post
						// the row's event id.
						if (num >= 1000)
						{
							NorroBexCallback.Instance.getInviteFriendWithDraw();
						}
						else
						{
							NorroBexCallback.Instance.getGameWithDraw(with_draw_id, "Friends");
							NorroBexCallback.Instance.eventRidPost(rid.ToString(), 1L);
						}
					});
				}
				else if (string.Concat(dataF["Friends"][i]["is_with_draw"]) == "-1")
				{
					gameObject.transform.Find("withDrawButton").GetComponent<Button>().transform.Find("friendBtnText").GetComponent<Text>().text = "去邀请";
					Button component2 = gameObject.transform.Find("withDrawButton").GetComponent<Button>();
					component2.onClick.RemoveAllListeners();
					component2.onClick.AddListener(new UnityAction(NorroBexCallback.Instance.getWxShared));
				}
			}
			else if (((IDictionary)dataF["Friends"][i]).Contains("invite_num"))
			{
				gameObject.transform.FindChild("inviteScrollbar/Sliding Area/slidingText").GetComponent<Text>().text = string.Concat(new object[]
				{
					string.Concat(dataF["Friends"][i]["invite_num"]),
					"/",
					dataF["Friends"][i]["FriendsNum"]
				});
				gameObject.transform.FindChild("inviteScrollbar").GetComponent<Slider>().value = float.Parse(string.Concat(dataF["Friends"][i]["invite_num"])) / float.Parse(string.Concat(dataF["Friends"][i]["FriendsNum"]));
				UnityEngine.Debug.Log(string.Concat(dataF["Friends"][i]["invite_num"]));
				UnityEngine.Debug.Log(string.Concat(dataF["Friends"][i]["FriendsNum"]));
				// The reward is claimable only when the two fields are equal as text, e.g. "5" and
				// "5". Otherwise the row offers the share action.
				if (string.Concat(dataF["Friends"][i]["invite_num"]) == string.Concat(dataF["Friends"][i]["FriendsNum"]))
				{
					gameObject.transform.Find("withDrawButton").GetComponent<Button>().transform.Find("friendBtnText").GetComponent<Text>().text = "提现";
					Button inviteBtn = gameObject.transform.Find("withDrawButton").GetComponent<Button>();
					inviteBtn.onClick.RemoveAllListeners();
					int num = int.Parse(string.Concat(dataF["Friends"][i]["Money"]));
					inviteBtn.enabled = true;
					inviteBtn.onClick.AddListener(delegate()
					{
						inviteBtn.enabled = false;
						if (num >= 1000)
						{
							NorroBexCallback.Instance.getInviteFriendWithDraw();
						}
						else
						{
							NorroBexCallback.Instance.getGameWithDraw(with_draw_id, "Friends");
							NorroBexCallback.Instance.eventRidPost(rid.ToString(), 1L);
						}
					});
				}
				else
				{
					gameObject.transform.Find("withDrawButton").GetComponent<Button>().transform.Find("friendBtnText").GetComponent<Text>().text = "去邀请";
					Button component3 = gameObject.transform.Find("withDrawButton").GetComponent<Button>();
					component3.onClick.RemoveAllListeners();
					component3.onClick.AddListener(new UnityAction(NorroBexCallback.Instance.getWxShared));
				}
			}
			else
			{
				gameObject.transform.FindChild("inviteScrollbar").GetComponent<Slider>().value = 0f;
				gameObject.transform.FindChild("inviteScrollbar/Sliding Area/slidingText").GetComponent<Text>().text = string.Concat(new object[]
				{
					"0/",
					dataF["Friends"][i]["FriendsNum"]
				});
				gameObject.transform.Find("withDrawButton").GetComponent<Button>().transform.Find("friendBtnText").GetComponent<Text>().text = "去邀请";
				Button component4 = gameObject.transform.Find("withDrawButton").GetComponent<Button>();
				component4.onClick.RemoveAllListeners();
				component4.onClick.AddListener(new UnityAction(NorroBexCallback.Instance.getWxShared));
			}
		}
	}

	/// <summary>
	/// Waits one second, then moves every row whose button label reads the withdrawn text to the
	/// end of m_Content, keeping the other rows in order.
	/// </summary>
	private IEnumerator SetPos(JsonData dataF)
	{
		yield return new WaitForSeconds(1f);
		int count = this.m_Content.transform.childCount;
		int moved = 0;
		// Moving a row shifts the next one into index i, so i steps back to recheck it. The bound
		// shrinks by moved so rows already at the end are skipped. E.g. [A withdrawn, B, C]
		// becomes [B, C, A], then only B and C are checked.
		for (int i = 0; i < count - moved; i++)
		{
			if (this.m_Content.transform.GetChild(i).Find("withDrawButton/friendBtnText").GetComponent<Text>().text == "已提现")
			{
				this.m_Content.transform.GetChild(i).SetSiblingIndex(count - 1);
				moved++;
				i--;
			}
		}
		// Stops every coroutine on this behaviour, this one included.
		base.StopAllCoroutines();
		yield break;
	}

	public GameObject m_Content;

	private JsonData data;
}
