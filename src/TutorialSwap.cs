/*
 * Payloads for addData: one holds a single target ID, the other a target-particle type with a list
 * of object IDs.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class TutorialSwapInfo
{
    public int TargetID;
}
public class TutorialTargetParticlesInfo { public TargetParticle Type;
    public List<int> TargetObjectIDs = new List<int>();
}
