using UnityEngine;

/// <summary>
/// A food truck on show: its sprite and its numbered name (text ids 58 on, one per grade).
/// </summary>
public class CarPortTruck : MonoBehaviour
{
    public UISprite m_Truck;
    public UILabel m_Name;

    public void SetInfo(FoodTruckinfo info)
    {
        m_Truck.spriteName = "truck" + info.grade;
        m_Name.text = (info.grade + 1).ToString() + ". " + TableDataManager.GetLocalizeText(58 + info.grade);
    }
}
