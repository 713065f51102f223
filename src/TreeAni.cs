using UnityEngine;
using UnityEngine.UI;
public class TreeAni : MonoBehaviour
{
    public Animator animator;
    private string name = "tree";

    private void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick -= SetAni;
        UIEventListener.Get(gameObject).onClick += SetAni;   
    }

    public void SetAni(GameObject go)
    {
        // Plays the tree state from its start; Update(0) makes the animator re-evaluate it at once
        // without advancing time.
        animator.Play(name, 0, 0f);
        animator.Update(0);
    }
}
