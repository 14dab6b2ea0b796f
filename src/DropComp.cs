/*
 * Palette comp whose drop direction picks which arrow image DropEBoard shows.
 */
using UnityEngine;

public class DropComp : BaseComp
{
    public DROP_DIR m_DropDir;
}
