using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The drop arrows of one editor cell: one image per direction, indexed by DROP_DIR.
/// </summary>
public class DropEBoard : MonoBehaviour
{
    public List<DROP_DIR> DropComps = new List<DROP_DIR>();
    public List<Image> m_DropImages = new List<Image>();

    public void SetDropImage(DropComp dcomp)
    {
        if (!DropComps.Contains(dcomp.m_DropDir))
        {
            DropComps.Add(dcomp.m_DropDir);
        }
        Image img = m_DropImages[(int)dcomp.m_DropDir];
        img.sprite = dcomp.m_Image.sprite;
        img.color = dcomp.m_Image.color;
        img.enabled = true;
    }

    public void DeleteDropImage()
    {
        DropComps.Clear();
        for (int i = 0; i < m_DropImages.Count; i++)
        {
            m_DropImages[i].enabled = false;
        }
    }
}
