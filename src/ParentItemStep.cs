/*
 * A step whose play and process hooks just run the BaseStep behaviour, adding nothing.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
public class ParentItemStep : BaseStep {
    //---------------//
    // behaviour method
    //---------------//
    public override void Step_Play() { base.Step_Play();

    }

    public override void Step_Process() { base.Step_Process();

    } 
}
