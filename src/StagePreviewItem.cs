/*
 * One cell of the stage preview grid, with an item layer, a default panel layer and a list of
 * panel layers, each shown by setting its sprite name. An empty name clears a layer, and
 * AllDisable does that for every layer.
 */
using UnityEngine;
using System.Collections.Generic;
public class StagePreviewItem : MonoBehaviour
{
    public UISprite Item;
    public List<UISprite> Panels;
    public UISprite DefaultPanel;

    public void DisplayItem(string spritName)
    {
        Item.spriteName = spritName;
    }

    public void DisplayPanel(string spritName, int index)
    {
        Panels[index].spriteName = spritName;
    }

    public void DisplayDefaultPanel(string spritName)
    {
        DefaultPanel.spriteName = spritName;
    }

    public void AllDisable()
    {
        Item.spriteName = string.Empty;
        DefaultPanel.spriteName = string.Empty;
        for (int i = 0; i < Panels.Count; i++)
        {
            Panels[i].spriteName = string.Empty;
        }
    }
}
