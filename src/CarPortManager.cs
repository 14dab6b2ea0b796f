using UnityEngine;

/// <summary>
/// Shows the player's best food truck (grade saved under "MyBestTruck"); a random box that gives a
/// better grade replaces it.
/// </summary>
public class CarPortManager : MonoBehaviour
{
    public static CarPortManager Instance;

    public CarPortTruck m_myBestFoodTruck;
    public int m_BestGrade;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        Singleton<TableDataManager>.Instance.Load_FoodTruck();
        m_BestGrade = SecurityPlayerPrefs.GetInt("MyBestTruck", 0);
        m_myBestFoodTruck.SetInfo(Singleton<TableDataManager>.Instance.m_Foodtruck[m_BestGrade]);
    }

    public void MyfoodTruckNameChange()
    {
        if (GameManager.Instance.m_randombestgrade)
        {
            m_BestGrade = GameManager.Instance.m_randomGrade;
            SecurityPlayerPrefs.SetInt("MyBestTruck", m_BestGrade);
        }
        m_myBestFoodTruck.SetInfo(Singleton<TableDataManager>.Instance.m_Foodtruck[m_BestGrade]);
    }
}
