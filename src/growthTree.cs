/*
 * Drives the planted tree's growth display. Growth updates raise m_growthSlider and refresh the
 * percentage text. ChangeTreePic then picks one of five tree images from the scaled value, plays a
 * cloud effect and sound on stage changes, and saves state through DataManager and RecordJson. At
 * exactly 100 the fruit textures are set and getTree is raised. Clicking TreeShit then runs
 * sellTree, which clears planting state and credits fruit unless the YinDao flow is still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class growthTree : MonoBehaviour
{
	/// <summary>
	/// Looks up scene objects named SeedStore, WareHouse and Main Control, which must exist on
	/// wake. ResoAll fills AppPic for NetInterface.fruits.
	/// </summary>
	private void Awake()
	{
		this.seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
		this.wareHouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
		this.jsonchange = GameObject.Find("Main Control").GetComponent<jsonChange>();
		this.fruitsmove = GameObject.Find("Main Control").GetComponent<fruitMove>();
		this.seedstore.ResoAll(NetInterface.fruits, this.AppPic);
		growthTree.Instance = this;
	}

	public void Start()
	{
		UIEventListener.Get(this.TreeShit).onClick += new UIEventListener.VoidDelegate(this.sellTree);
	}

	/// <summary>
	/// Adds 100 divided by the parsed number, e.g. "20" adds 5. The label and ChangeTreePic both
	/// receive the value times 100.
	/// </summary>
	public float CalculateGrowthNum(string s)
	{
		float num = float.Parse(s);
		this.m_growthSlider.value = 100f / num + this.m_growthSlider.value;
		this.m_persentSlider.text = (this.m_growthSlider.value * 100f).ToString("F2") + "%";
		this.ChangeTreePic(this.m_growthSlider.value * 100f);
		return this.m_growthSlider.value;
	}

	/// <summary>
	/// Like the string overload, but saves first and adds 500 divided by the number, e.g. "20" adds
	/// 25.
	/// </summary>
	public float CalculateGrowthNumYinDao(string s)
	{
		RecordJson.Instance.SaveToLocal();
		float num = float.Parse(s);
		this.m_growthSlider.value = 500f / num + this.m_growthSlider.value;
		this.m_persentSlider.text = (this.m_growthSlider.value * 100f).ToString("F2") + "%";
		this.ChangeTreePic(this.m_growthSlider.value * 100f);
		return this.m_growthSlider.value;
	}

	/// <summary>
	/// Sets the value directly from a percentage, e.g. 45 gives 0.45 and "45.00%", without changing
	/// the tree image.
	/// </summary>
	public void CalculateGrowthNum(float s)
	{
		this.m_growthSlider.value = s / 100f;
		this.m_persentSlider.text = (this.m_growthSlider.value * 100f).ToString("F2") + "%";
	}

	/// <summary>
	/// Bands: up to 1 is stage 0, above 1 to 30 is stage 1, 31 to 60 is stage 2, 61 to 99 is stage
	/// 3, and exactly 100 is stage 4. A value such as 30.5 matches no band and records stage -1.
	/// isPlay is set true in stages 0, 2 and 4 and false in 1 and 3. So the cloud and sound fire
	/// only when that flag must flip, not on repeated calls within one stage.
	/// </summary>
	public float ChangeTreePic(float val)
	{
		int num = -1;
		if (val <= 1f)
		{
			if (!growthTree.isPlay)
			{
				ControlAudio.Instance.PlayAudio(3);
				base.StartCoroutine(this.PlayCloud());
				growthTree.isPlay = true;
			}
			this.seedstore.TreePic(this.seedstore.treeId, 0);
			num = 0;
		}
		else if (val > 1f && val <= 30f)
		{
			if (growthTree.isPlay)
			{
				ControlAudio.Instance.PlayAudio(3);
				base.StartCoroutine(this.PlayCloud());
				growthTree.isPlay = false;
			}
			this.seedstore.TreePic(this.seedstore.treeId, 1);
			num = 1;
		}
		else if (val >= 31f && val <= 60f)
		{
			if (!growthTree.isPlay)
			{
				ControlAudio.Instance.PlayAudio(3);
				base.StartCoroutine(this.PlayCloud());
				growthTree.isPlay = true;
			}
			this.seedstore.TreePic(this.seedstore.treeId, 2);
			num = 2;
		}
		else if (val >= 61f && val <= 99f)
		{
			if (growthTree.isPlay)
			{
				ControlAudio.Instance.PlayAudio(3);
				base.StartCoroutine(this.PlayCloud());
				growthTree.isPlay = false;
			}
			this.seedstore.TreePic(this.seedstore.treeId, 3);
			num = 3;
		}
		else if (val == 100f)
		{
			// Channel app_game001 marks the YinDao flow as over. Otherwise, while that flow is
			// unfinished, an event is posted and the highlight moves to YinDao step 3.
			if (NorroBexCallback.Instance.getQuDao() == "app_game001")
			{
				DataManager.IsOverYinDao = true;
			}
			else if (!DataManager.IsOverYinDao)
			{
				NorroBexCallback.Instance.eventRidPost("70003", 1L);
				CircleShaderController.Instance.Setcircle(3);
				EventPenetrate.Instance.target = PersonYinDao.Instance.m_YinDao1[3].GetComponent<RawImage>();
			}
			if (!growthTree.isPlay)
			{
				base.StartCoroutine(this.PlayCloud());
				ControlAudio.Instance.PlayAudio(1);
				growthTree.isPlay = true;
			}
			this.seedstore.TreePic(this.seedstore.treeId, 4);
			num = 4;
			this.ChangeFruitsPic();
			this.getTree = true;
		}
		DataManager.getTree = this.getTree;
		DataManager.treeId = this.seedstore.treeId;
		DataManager.treeIdPic = num;
		DataManager.treeSlider = val;
		DataManager.isPlay = growthTree.isPlay;
		RecordJson.Instance.SaveToLocal();
		// sellTree acts only when this equals 100.
		this.shitGrowthNum = val;
		return this.shitGrowthNum;
	}

	private IEnumerator PlayCloud()
	{
		this.CloudAni.active = true;
		yield return new WaitForSeconds(1f);
		this.CloudAni.active = false;
		yield break;
	}

	/// <summary>
	/// Credits 20 to 39 fruit (Random.Range excludes its int maximum) to the slot indexed by the
	/// tree id. It then clears that slot's planting flag and the stored tree.
	/// </summary>
	public void ProduceGuoZi(int guozi)
	{
		int num = UnityEngine.Random.Range(20, 40);
		UnityEngine.Debug.Log(num);
		DataManager._GuoShiNum[guozi] += num;
		UnityEngine.Debug.Log("第" + guozi + "赋值");
		DataManager.isPlant[guozi] = 0;
		DataManager.getTree = this.getTree;
		DataManager.treeId = -1;
		DataManager.treeSlider = 0.0;
		DataManager._isHavaTree = false;
		RecordJson.Instance.SaveToLocal();
	}

	public void ChangeFruitsPic()
	{
		for (int i = 0; i < this.m_GuoZi.Length; i++)
		{
			this.m_GuoZi[i].GetComponent<RawImage>().texture = this.AppPic[this.seedstore.treeId];
		}
	}

	public void ChangeFruitsPic(int treeId)
	{
		for (int i = 0; i < this.m_AutoGuoZi.Length; i++)
		{
			this.m_AutoGuoZi[i].GetComponent<RawImage>().texture = this.AppPic[treeId];
		}
	}

	public void sellTree(GameObject g)
	{
		UnityEngine.Debug.Log("售卖" + this.shitGrowthNum);
		// Exact comparison, so only a tree whose last ChangeTreePic value was 100 can be sold.
		if (this.shitGrowthNum == 100f)
		{
			if (NorroBexCallback.Instance.getQuDao() == "app_game001")
			{
				this.seedstore.isHavaTree = false;
				for (int i = 0; i < DataManager.isPlant.Count; i++)
				{
					DataManager.isPlant[i] = 0;
				}
				DataManager._isHavaTree = false;
				DataManager.getTree = false;
				g.GetComponent<RawImage>().enabled = false;
				this.m_growthSlider.value = 0f;
				this.m_growthSlider.gameObject.SetActive(false);
				this.shitGrowthNum = 0f;
				// getTree is cleared before ProduceGuoZi, so that call writes false to
				// DataManager.getTree.
				this.getTree = false;
				this.ProduceGuoZi(this.seedstore.treeId);
				fruitMove.Instance.StartApp(0);
				UnityEngine.Debug.Log("售卖");
			}
			else if (!DataManager.IsOverYinDao)
			{
				EventPenetrate.Instance.target = PersonYinDao.Instance.m_YinDao1[4].GetComponent<RawImage>();
				PersonYinDao.Instance.ChangeYinDao(null, 3);
				DataManager.YinDaoId = 3;
				RecordJson.Instance.m_YinDaoPage.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			else
			{
				this.seedstore.isHavaTree = false;
				for (int j = 0; j < DataManager.isPlant.Count; j++)
				{
					DataManager.isPlant[j] = 0;
				}
				DataManager._isHavaTree = false;
				DataManager.getTree = false;
				g.GetComponent<RawImage>().enabled = false;
				this.m_growthSlider.value = 0f;
				this.m_growthSlider.gameObject.SetActive(false);
				this.shitGrowthNum = 0f;
				this.getTree = false;
				this.ProduceGuoZi(this.seedstore.treeId);
				fruitMove.Instance.StartApp(0);
				UnityEngine.Debug.Log("售卖");
			}
		}
	}

	private List<Vector3> recordPos = new List<Vector3>();

	public List<Texture2D> AppPic = new List<Texture2D>();

	private List<Texture2D> listGuoZi = new List<Texture2D>();

	public GameObject TreeShit;

	public Slider m_growthSlider;

	public Text m_persentSlider;

	public bool getTree;

	public GameObject[] m_GuoZi;

	public GameObject[] m_AutoGuoZi;

	public GameObject CloudAni;

	private SeedStore seedstore;

	private WareHouse wareHouse;

	private jsonChange jsonchange;

	private fruitMove fruitsmove;

	public float shitGrowthNum;

	public static growthTree Instance;

	public static bool isPlay;
}
