using UnityEngine;
using UnityEngine.UI;
public class TreeAni : MonoBehaviour
{
    public Animator animator;
    private string name = "tree";

    private void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick += SetAni;   
    }

    public void SetAni(GameObject go)
    {
        // Update(0) makes the animator re-evaluate its state at once without advancing time.
        animator.Update(0);
    }
}
