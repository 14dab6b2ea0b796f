using UnityEngine;

/// <summary>
/// The car port screen: the best truck and the buttons to the truck shop, album, truck info and
/// back to the map.
/// </summary>
public static partial class ThreematchScene
{
    static partial void BuildCarPort()
    {
        GameObject obj = Host.Obj("UI_CarPort", Host.Find("UI Root"));
        UI_CarPort carport = obj.AddComponent<UI_CarPort>();
        CarPortManager manager = obj.AddComponent<CarPortManager>();
        GameObject truckObj = Host.Obj("BestTruck", obj);
        truckObj.AddComponent<Animator>();
        CarPortTruck truck = truckObj.AddComponent<CarPortTruck>();
        truck.m_Truck = Shell.Sprite("Truck", truckObj, "truck0");
        truck.m_Name = Shell.Label("Name", truckObj, "");
        manager.m_myBestFoodTruck = truck;
        Shell.Button("TruckShopButton", obj, carport.TruckShopClick);
        Shell.Button("AlbumButton", obj, carport.AlbumClick);
        Shell.Button("TruckInfoButton", obj, carport.TruckInfoClick);
        Shell.Button("BackButton", obj, carport.MoveToWorldMap);
        Host.Find("GameManager").GetComponent<GameManager>().m_UICarPort = carport;
    }
}
