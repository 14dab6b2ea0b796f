/*
 * Holds a piece type and a colour on a BaseComp.
 */
using UnityEngine;

public class ItemComp : BaseComp
{
    public ItemType m_ItemType;
    public ColorType m_ColorType;
}
