/*
 * Slot that accepts an item only when it is Equipment whose EquipType matches this slot's
 * configured equipmentType.
 */
using UnityEngine;

public class EquipmentSlot : Slot
{
    public Equipment.EquipmentType equipmentType;
    public bool IsRightItem(Item item)
    {
        if (item.Type == Item.ItemType.Equipment)
        {
            if (((Equipment)item).EquipType == equipmentType)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
