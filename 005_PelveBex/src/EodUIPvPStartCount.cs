/*
 * Shows one countdown number on its label and destroys its own GameObject when OnEventFinish is
 * called, so each spawned count label removes itself.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIPvPStartCount : MonoBehaviour
{
    public UILabel m_LabelCount;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {   
    }

    public void DestroyObject()
    {
        Destroy(this.gameObject);
    }

    public void Initialize()
    {
        InitializeText();
    }

    void InitializeText()
    {
    }

    public void SetEodUIPvpStartCount(int nCount)
    {
        m_LabelCount.text = nCount.ToString();
    }

    public void OnEventFinish()
    {
        DestroyObject();
    }
}
