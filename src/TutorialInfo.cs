/*
 * Four tutorial item kinds, and ten order kinds running from Alpha at 0 to AlphaAll at 9.
 */
using MSJson;
using UnityEngine;

public enum TutorialItemType
{
    Item,
    Animation,
    Panel,
    Parent,
}

public enum TutorialOrderType
{
    Alpha,
    Animation,
    Delete,
    Emphasis,
    Move,
    Produce,
    Rotation,
    Scale,
    Swap,
    AlphaAll,
}
