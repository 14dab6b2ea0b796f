/*
 * Declares a MonoBehaviour component that holds no fields or methods.
 */
using UnityEngine;

public class FCM_Manager : MonoBehaviour
{
    #region 변수

    #endregion

    #region 함수

    #endregion
}
