/*
 * Holds the labels that one TruckInfoPop panel fills with bonus lines, in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class truckinfotxt : MonoBehaviour
{
    public List<UILabel> infotxt = new List<UILabel>();
}
