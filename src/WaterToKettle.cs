using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class WaterToKettle : MonoBehaviour {
	public GameObject m_Target;

	public GameObject m_Target1;

	ChangeScene changeScene;

	void Awake(){
		changeScene = GameObject.Find ("ChangeScene").GetComponent<ChangeScene> ();
	}

	// Use this for initialization
	void OnEnable () {
		m_Target = GameObject.Find ("Kettle");
		m_Target1 = GameObject.Find ("Kettle1");
		// Removed before it is added, so re-enabling the drop keeps one handler and one tap adds the
		// water once.
		UIEventListener.Get (this.gameObject).onClick -= MoveToKettle;
		UIEventListener.Get (this.gameObject).onClick += MoveToKettle;
	}

	public void MoveToKettle(GameObject go){
		go.transform.DOMove (m_Target.transform.position, 1f).OnComplete (delegate {
			// The drop's label is parsed as a float. Text that is not a number throws here, before
			// the save and the Destroy.
			DataManager.TotalWater += float.Parse(go.transform.Find("Text").GetComponent<Text>().text);
			Debug.Log("SaveToLocal13--");
			RecordJson.Instance.SaveToLocal();
			Destroy(go);

		});
	}
}
