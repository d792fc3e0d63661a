/*
 * Runs a reward card's animations and shows or hides its name label and effect. Awake caches the
 * Animation component and three clips found by name. Each coroutine plays one clip and waits for
 * its length, so callers must run it with StartCoroutine and can chain cards in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStageClearCardSlot : MonoBehaviour 
{
    [SerializeField]
    private int slotIndex;

    [SerializeField]
    private UILabel itemNameLabel;

    [SerializeField]
    private GameObject slotEffect;

    private Animation animComp;

    private AnimationClip rotateAnim;
    private AnimationClip openAnim;
    private AnimationClip closeAnim;
    public int SlotIndex
    {
        get
        {
            return slotIndex;
        }
    }

    void Awake()
    {
        animComp = GetComponent<Animation>();

        // All three clip names must exist on the Animation component; a missing clip stays null
        // and the coroutine then fails when it reads the clip's name.
        rotateAnim = animComp.GetClip("UICardRotate");
        openAnim = animComp.GetClip("UICardOpen");
        closeAnim = animComp.GetClip("UICardClose");
    }
    
	// Use this for initialization
	void Start () 
    {
        slotEffect.SetActive(false);
        itemNameLabel.gameObject.SetActive(false);
	}

    public void SetRewards()
    {
    }

    public IEnumerator SelectCard()
    {
        animComp.Play(rotateAnim.name);
        yield return new WaitForSeconds(rotateAnim.length);

        // 가운데로튀어나온 슬롯
        itemNameLabel.gameObject.SetActive(true);
        slotEffect.SetActive(true);

        // After the rotation has finished, the label and effect stay visible for a fixed 2 seconds
        // and are then hidden.
        yield return new WaitForSeconds(2f);

        slotEffect.SetActive(false);
        itemNameLabel.gameObject.SetActive(false);
    }

    public IEnumerator OpenCard()
    {
        // The label is shown before the open animation starts and hidden before the close
        // animation starts.
        itemNameLabel.gameObject.SetActive(true);
        animComp.Play(openAnim.name);
        yield return new WaitForSeconds(openAnim.length);
    }

    public IEnumerator CloseCard()
    {
        itemNameLabel.gameObject.SetActive(false);
        animComp.Play(closeAnim.name);
        yield return new WaitForSeconds(closeAnim.length);
    }
}
