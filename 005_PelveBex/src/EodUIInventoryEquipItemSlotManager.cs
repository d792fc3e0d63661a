/*
 * Builds and refreshes the eight equipment slots of the inventory view. On Awake it hides every
 * child already under the grid. It then adds one slot prefab per equipment type in a fixed order,
 * gives each slot its type and keeps it in a list. SetEquipItemSlotManager redraws every kept slot
 * from the current character data.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;

//====================================================================
// EodUIInventoryEquipItemSlotManager.cs
// 인벤토리 UI Item 에 나타는 장착중인 아이템 8종 정보 매니저
//====================================================================
public sealed class EodUIInventoryEquipItemSlotManager : MonoBehaviour
{
    public UIGrid gridItemEquipSlot;

    /// <summary>
    /// Filled in creation order by CreateEquipItemSlot, and each call adds eight more slots.
    /// Refreshes reach only the slots listed here.
    /// </summary>
    private List<EodUIInventoryEquipItemSlot> equipItemSlots = new List<EodUIInventoryEquipItemSlot>();

    void Awake()
    {
        // Hides the grid's existing children so that only the created slots show.
        for (int i = 0; i < gridItemEquipSlot.transform.childCount; i++)
        {
            gridItemEquipSlot.transform.GetChild(i).gameObject.SetActive(false);
        }

        CreateEquipItemSlot();
    }

    public void SetEquipItemSlotManager()
    {
        foreach (EodUIInventoryEquipItemSlot eodUIInventoryEquipItemSlot in equipItemSlots)
        {
            eodUIInventoryEquipItemSlot.SetEquipItemSlotInformation();
        }
    }

    //==============================================================
    // Create Equip Item Slot
    //==============================================================
    public void CreateEquipItemSlot()
    {
        // 장착 부위별 슬롯
        GameObject prefabEquipItemSlot = EodUIManager.Get.CreateSubUI("InvenEquipItemSlot");

        // This order sets the order in which the slots are added and laid out in the grid.
        List<eEquipType> enumType = new List<eEquipType>();
        enumType.Add(eEquipType.Head);
        enumType.Add(eEquipType.Weapon);
        enumType.Add(eEquipType.Body);
        enumType.Add(eEquipType.Arm);
        enumType.Add(eEquipType.Leg);
        enumType.Add(eEquipType.Neck);
        enumType.Add(eEquipType.Foot);
        enumType.Add(eEquipType.Finger);

        foreach (eEquipType type in enumType)
        {
            // Set UI Parent
            GameObject objUI = NGUITools.AddChild(gridItemEquipSlot.gameObject, prefabEquipItemSlot);
            EodUIInventoryEquipItemSlot eodUIInventoryEquipItemSlot = objUI.GetComponent<EodUIInventoryEquipItemSlot>();
            eodUIInventoryEquipItemSlot.SetEodUIInventoryEquipItemSlot(type);

            // Set EodUIInventoryEquipItemSlot To List
            equipItemSlots.Add(eodUIInventoryEquipItemSlot);
        }
        // Asks the grid to lay out the new children.
        gridItemEquipSlot.repositionNow = true;

    }
}
