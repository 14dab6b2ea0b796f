/*
 * Palette comp tagged with an EtcType, such as Focus, for editor cells.
 */
using UnityEngine;

public class EtcComp : BaseComp
{
    public EtcType m_EtcType;
}
