/*
 * Exercises the tutorial editor and player. TutorialManagerEditor holds pieces, found by ID, and a
 * list of orders that play in sequence. The tests check each order's end state, reset, saving and
 * loading orders, an order chained as another's next, and the tutorial on the first board. Pieces
 * snapshots the piece lines of the host's show output so a whole tutorial state can be compared
 * before and after a reset. Most tests load UserEditorMode and open tutorial 1 through host
 * commands before changing orders directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static TutorialManagerEditor Tutorial { get { return TutorialManagerEditor.Instance; } }
    static TutorialItem Piece(int id) { return Tutorial.FindIDToItem(id); }
    /// <summary>
    /// Visibility here means the SpriteRenderer's enabled flag, not whether the GameObject is
    /// active.
    /// </summary>
    static bool Shown(int id) { return Piece(id).GetComponent<SpriteRenderer>().enabled; }

    /// <summary>Each piece's position, scale, rotation, alpha, colour and visibility as `show` prints them.</summary>
    static string[] Pieces()
    {
        // Keeps only the lines that start with "tutorial piece", in output order, so two snapshots
        // compare line by line.
        return Host.Do("show").Split('\n').Where(l => l.StartsWith("tutorial piece")).ToArray();
    }

    [Fact]
    public void EveryOrderPlays_ThenResetPutsThePiecesBack()
    {
        TestScene.Load("UserEditorMode");
        Host.Do("tutorial open 1");
        Host.Do("frames 1");
        string[] start = Pieces();
        // Tutorial 1 holds twelve distinct order types, so one play covers all of them. Piece 7
        // starts hidden so that Produce's effect can be seen.
        Assert.Equal(12, Tutorial.m_ListOrder.Select(o => o.GetType()).Distinct().Count());
        Assert.False(Shown(7));

        Host.Do("tutorial play");
        // Five seconds outlasts the whole sequence, so IsPlaying is off and every piece holds its
        // end state.
        Host.Do("wait 5");
        Assert.False(Tutorial.IsPlaying);
        Assert.Equal(new Vector3(-1, 1, 0), Piece(1).transform.localPosition);      // Move, shrinking on the way
        Assert.Equal(0.8f, Piece(1).transform.localScale.x, 3);
        Assert.Equal(0.3f, Piece(11).GetComponent<SpriteRenderer>().color.a, 3);       // Alpha 100 -> 30
        Assert.True(Shown(7));                                                          // Produce
        Assert.Equal(1f, Piece(16).GetComponent<SpriteRenderer>().color.a, 3);         // AlphaAll fades in
        Assert.Equal(3, Piece(8).GetComponent<UI2DSpriteAnimation>().frameIndex);      // Animating
        Assert.Equal(Piece(2).transform.position, Piece(3).transform.position);         // Matching
        Assert.False(Shown(3) || Shown(4));
        Assert.Equal(90f, Piece(9).transform.eulerAngles.z, 2);                        // Rotation
        Assert.Equal(1f, Piece(13).transform.localScale.x, 3);                          // BounceAll back down
        Assert.Equal(ColorType.YELLOW, Piece(5).Color);                                  // ChangePanel
        Assert.Equal("tuto_item_2", Piece(5).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1.5f, Piece(10).transform.localScale.x, 3);                        // Scale
        Assert.False(Shown(6));                                                         // Delete

        Host.Do("tutorial reset");
        // Reset must restore every piece line exactly as it was captured before play.
        Assert.Equal(start, Pieces());

        // A reset in the middle of a bounce stops it, with the pieces at their own scale.
        Host.Do("tutorial play");
        // At 1.2 s the bounce is under way, so piece 13 is off unit scale when the reset comes.
        // The 0.5 s wait then checks that pieces 12 to 14 stay at their own scale.
        Host.Do("wait 1.2");
        Assert.NotEqual(Vector3.one, Piece(13).transform.localScale);
        Host.Do("tutorial reset");
        Host.Do("wait 0.5");
        Assert.All(new[] { 12, 13, 14 }, id => Assert.Equal(Vector3.one, Piece(id).transform.localScale));

        // Piece 1 starts at the origin, then the root turns: the rotation turns from its start angle
        // in its parent's space, a ping-pong animation plays back, a scale with Y off grows on x
        // alone, and the move from the origin is reset.
        Tutorial.m_Root.position = new Vector3(2, -1, 0);
        Host.Do("tutorial open 1");
        // The root is moved before the tutorial opens and turned 30 degrees after it, so the
        // pieces are built under a shifted root that then rotates.
        Tutorial.m_Root.rotation = Quaternion.Euler(0, 0, 30);
        ((TutorialAnimating)Tutorial.m_ListOrder.Single(o => o is TutorialAnimating)).isPingPong = true;
        ((TutorialScale)Tutorial.m_ListOrder.Single(o => o is TutorialScale)).Y = false;
        Host.Do("tutorial play");
        // Checks every one of the 300 frames: piece 9's local z angle must stay between 0 and 90,
        // with 0.01 of slack, despite its parent's turn.
        for (int i = 0; i < 5 * 60; i++)
        {
            EngineHost.Step(1);
            Assert.InRange(Piece(9).transform.localEulerAngles.z, 0f, 90.01f);
        }
        // With ping-pong on, the animation ends back on frame 0 instead of frame 3.
        Assert.Equal(0, Piece(8).GetComponent<UI2DSpriteAnimation>().frameIndex);
        // With Y off, only x reaches 1.5.
        Assert.Equal(new Vector3(1.5f, 1f, 1f), Piece(10).transform.localScale);
        Host.Do("tutorial reset");
        // Piece 1 is back at the world origin, within 0.001, although the root sits at (2, -1).
        Assert.InRange(Piece(1).transform.position.magnitude, 0f, 0.001f);
        Assert.Equal(Vector3.one, Piece(1).transform.localScale);
    }

    [Fact]
    public void OrdersSavedAsTutorialOrderInfo_LoadBackIntoTheSameOrders()
    {
        TestScene.Load("UserEditorMode");
        Host.Do("tutorial open 1");
        // "tutorial save" prints a JSON list of TutorialOrderInfo whose Type names must match the
        // order classes, in order.
        string saved = Host.Do("tutorial save").Trim();
        var infos = JsonFx.Json.JsonReader.Deserialize<List<TutorialOrderInfo>>(saved);
        Assert.Equal(Tutorial.m_ListOrder.Select(o => o.GetType().Name), infos.Select(i => i.Type));

        // Changed settings are written and read back, and targets are found again by piece ID.
        ((TutorialScale)Tutorial.m_ListOrder.Single(o => o is TutorialScale)).EndScale = 2.5f;
        ((TutorialChangePanel)Tutorial.m_ListOrder.Single(o => o is TutorialChangePanel)).ChangeColor = ColorType.ORANGE;
        // Time is set on the base order class and read back later through GetTime.
        Tutorial.m_ListOrder.Single(o => o is TutorialRotation).Time = 0.25f;
        string changed = Host.Do("tutorial save").Trim();
        // The tutorial is reopened before loading, so the checks below read what the load set up.
        Host.Do("tutorial open 1");
        Host.Do("tutorial load");

        // Saving again after the load must give the same text, so nothing is lost in the round
        // trip.
        Assert.Equal(changed, Tutorial.SaveOrders());
        Assert.Equal(2.5f, ((TutorialScale)Tutorial.m_ListOrder.Single(o => o is TutorialScale)).EndScale);
        Assert.Equal(0.25f, Tutorial.m_ListOrder.Single(o => o is TutorialRotation).GetTime());
        var matching = (TutorialMatching)Tutorial.m_ListOrder.Single(o => o is TutorialMatching);
        // The matching targets come back as the GameObjects of pieces 3 and 4, found again by ID.
        Assert.Equal(new[] { Piece(3).gameObject, Piece(4).gameObject }, matching.TargetObject);
        var change = Tutorial.m_ListOrder.Single(o => o is TutorialChangePanel);
        // ChangePanel's single next order is the same Emphasis instance that is in the list.
        Assert.Same(Tutorial.m_ListOrder.Single(o => o is TutorialEmphasis), change.NextOrders.Single());
        Assert.NotEqual(saved, changed);
    }

    [Fact]
    public void AnOrderMarkedNotUsed_SkipsItsStep_AndPlaysAsTheNextOfAnother()
    {
        TestScene.Load("UserEditorMode");
        Host.Do("tutorial open 1");
        TutorialOrder delete = Tutorial.m_ListOrder.Single(o => o is TutorialDelete);
        TutorialOrder change = Tutorial.m_ListOrder.Single(o => o is TutorialChangePanel);
        // Delete is taken out of the normal sequence and given Order 5. Setting ChangePanel's
        // NextOrderID to 5 and calling FindNextOrder links it, so Delete runs right after
        // ChangePanel.
        delete.isNotUseOrder = true;
        delete.Order = 5;
        change.NextOrderID = 5;
        change.FindNextOrder();

        Host.Do("tutorial play");
        // At 2.5 s ChangePanel has turned piece 5 yellow while piece 6 still shows; one second
        // later the chained Delete has hidden it.
        Host.Do("wait 2.5");
        Assert.Equal(ColorType.YELLOW, Piece(5).Color);
        Assert.True(Shown(6));
        Host.Do("wait 1");
        Assert.False(Shown(6));

        Host.Do("tutorial reset");
        // NextOrderID -1 removes the link. The order is still marked not used, so nothing runs it
        // and piece 6 stays shown after 5 s.
        change.NextOrderID = -1;
        change.FindNextOrder();
        Host.Do("tutorial play");
        Host.Do("wait 5");
        Assert.True(Shown(6));
    }

    [Fact]
    public void TheTutorialStage_ShowsItsTutorialOnTheBoard_AndTheBackKeySkipsIt()
    {
        TestScene.Load("Threematch");
        // A fresh save starts stage 1, whose tutorial plays over the board and includes piece 17.
        Host.Do("wait 3");
        Assert.Equal(MatchState.Playing, MatchManager.Instance.m_MatchState);
        Assert.Equal(1, MatchManager.Instance.m_StageIndex);
        Assert.True(TutorialManager.Instance.IsPlay);
        Assert.True(Piece(1).gameObject.activeInHierarchy);
        Assert.Contains("tutorial piece 17:", Host.Do("show"));

        // Escape ends the tutorial: IsPlay goes off, isTutorial stays set, the editor's items are
        // cleared and no popup remains.
        Host.Do("key escape");
        Assert.False(TutorialManager.Instance.IsPlay);
        Assert.True(TutorialManager.Instance.isTutorial);
        Assert.Empty(Tutorial.m_ListItem);
        Assert.Empty(Popup_Manager.INSTANCE.popup_stack);

        // A stage without tutorial data shows none.
        Assert.False(TutorialManager.Instance.Show(2));
        Assert.False(TutorialManager.Instance.IsPlay);
    }
}
