/*
 * Three loading display kinds, Circle, Icon and Text, numbered 0 to 2.
 */
using UnityEngine;

public enum LoadingType
{
    Circle,
    Icon,
    Text,
}
