/*
 * Shows one buff icon in a character's mini-info panel, with an optional stack count and a cover
 * that drains over the buff's duration. The parent links the slot with SetIndex, sets the art with
 * InitIcon and starts the timer with InitInfo. Update then shrinks the cover each frame and, when
 * time runs out, asks the parent to DeleteBuffSlot by this slot's index. DeleteInvenItemSlot plays
 * a shrink animation, destroys the object and flags the parent to lay its slots out again.
 */
using System.Collections;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public class EodUIBuffSlot : EodUIBase
{
    EodUICharMiniInfo m_Parent;
	
    int m_Index = 0;

    public UISprite m_SpriteBuff = null;
    public UISprite m_Corver = null;
    public UILabel m_LabelCount = null;
    int m_nCount = 0;

    float m_fMaxTime = 0f;
    float m_fTimeTick = 0f;
    bool m_bPlayCoolTime = false;

    float deleteTime = 0.2f;
	
    public EodUIBuffSlot()
    {
    }

    void Awake()
    {
        m_LabelCount.text = string.Empty;
    }

    void Start()
    {
    }

    public void DeleteInvenItemSlot()
	{
		StartCoroutine(DeleteSlot());
	}

    /// <summary>
    /// Scales the slot down to zero over deleteTime, waits that long, then destroys it. Destroy
    /// takes effect only at the end of the frame, so the parent's reposition flag is raised again
    /// one frame later, when the slot is really gone.
    /// </summary>
    IEnumerator DeleteSlot()
    {
        TweenScale.Begin(this.gameObject, deleteTime, new Vector3(0f, 0f, 1f));
        yield return new WaitForSeconds(deleteTime);

	    Destroy(this.gameObject);
	    m_Parent.m_UpdateReposition = true;
	    yield return null;
	    m_Parent.m_UpdateReposition = true;
    }

    public void SetIndex(EodUICharMiniInfo pParent, int nIndex)
    {
        m_Parent = pParent;
        m_Index = nIndex;
    }

    public int GetBuffIndex()
    {
        return m_Index;
    }

    public void InitIcon(int nIconIndex)
    {
        Image iImage = EodGameDatascriptManager.Get.ImageTable.GetData(nIconIndex);            

        m_SpriteBuff.atlas = EodDataManager.Get.GetAtlas(iImage.atlasName);
        m_SpriteBuff.spriteName = iImage.fileName;
    }

    /// <summary>
    /// A count of 0 or less leaves the label blank. A time of 0 or less leaves the cover empty and
    /// never starts the countdown, so such a slot is not removed by the timer.
    /// </summary>
    public void InitInfo(int nCount, float fTime)
    {
        m_nCount = nCount;

        m_fMaxTime = fTime;

        m_fTimeTick = m_fMaxTime;

        if (nCount > 0)
        {
            m_LabelCount.text = m_nCount.ToString();
        }
        else
        {
            m_LabelCount.text = string.Empty;
        }
        
        if (m_fTimeTick > 0f)
        {
            m_bPlayCoolTime = true;
            m_Corver.fillAmount = 1f;
        }
        else
        {
            m_Corver.fillAmount = 0f;
        }
    }

    void Update()
    {
        if (m_bPlayCoolTime == false)
        {
            return;
        }
        
        // The countdown pauses while the camera's last-monster sequence plays.
        if (EodCamera.Get.LastMonsterCameraPlaying == true)
        {
            return;
        }
        
        m_fTimeTick -= Time.deltaTime;

        // With fTime 10, after 2.5 seconds of countdown the tick is 7.5 and the cover fill is
        // 0.75.
        if (m_fTimeTick > 0.0f)
        {
            m_Corver.fillAmount = m_fTimeTick / m_fMaxTime;
        }

        if (m_fTimeTick <= 0.0f)
        {
            // Clearing the flag first means the parent's delete request fires only once for this
            // slot.
            m_bPlayCoolTime = false;
            m_fTimeTick = 0f;
            m_Parent.DeleteBuffSlot(m_Index);
        }
    }
}
