/*
 * A step whose play hook moves the match into the shuffling state.
 */
using UnityEngine;
using DG.Tweening;

public class ShufflingStep : BaseStep {
    //---------------//
    // behaviour method
    //---------------//
    public override void Step_Init() { base.Step_Init();

    }

    public override void Step_Play() { base.Step_Play();
        // Set after the base play logic has run.
        MatchMgr.SetMatchState(MatchState.Shuffling);
    }

    public override void Step_Process() { base.Step_Process();
        
    }
}
