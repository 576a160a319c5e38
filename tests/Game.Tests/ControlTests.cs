/*
 * Builds a scene with a GUI camera and a tagged player that has a rigidbody, a circle collider and
 * a PlayerControler, then drives movement four ways: the player's own move command, a follow
 * joystick, a four-way pad and a path-walking role. The constructor wires the player's move and
 * control callbacks into one shared list of strings, so each check reads the newest entries from
 * its end. The joystick and pad are never handed the player, yet the tests expect them to move it
 * and fire its callbacks. Each action is followed by physics steps before positions are read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControlTests : GameTest
{
    readonly PlayerControler player;
    /// <summary>
    /// Each move and control callback appends one formatted line, so order and count across a test
    /// can be asserted.
    /// </summary>
    readonly List<string> heard = new List<string>();

    public ControlTests()
    {
        new GameObject("GuiCamera") { tag = "GuiCamera" }.AddComponent<Camera>();
        GameObject go = new GameObject("Player") { tag = "MoveControler" };
        // The player stays inactive while its components are added and RadarGroup is filled, and
        // is activated only after, so activation-time code already sees the sensor array.
        go.SetActive(false);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>();
        player = go.AddComponent<PlayerControler>();
        // the editor stores an unassigned sensor array as an empty one
        player.RadarGroup = new Collider2D[0];
        go.SetActive(true);
        player.moveAble = true;
        player.moveCallback = d => heard.Add("move " + d);
        player.ctrlCallback = (d, s) => heard.Add("ctrl " + d + " " + s);
        Step();
    }

    static GameObject Obstacle(Vector2 pos, float radius)
    {
        // Rocks sit on the Obstacle layer and carry no rigidbody, so contacts only arise against
        // colliders that have one, such as the player's.
        GameObject go = new GameObject("Rock") { layer = LayerMask.NameToLayer("Obstacle") };
        go.transform.position = pos;
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    [Fact]
    public void ThePlayerMovesAtItsSpeedAndSlidesAroundACorner()
    {
        player.speed = 6;
        player.MoveCommond(Vector2.right, Time.deltaTime);
        Step();
        // Speed 6 over one step moves the player 0.1 along x; the later expected positions are
        // built from this step length.
        Assert.Equal(new Vector3(0.1f, 0, 0), player.transform.position);

        // The rock sits at (0.9, 0.1), just above the player's path, so the next move to the right
        // is expected to end as a 0.1 step down instead.
        Obstacle(new Vector2(0.9f, 0.1f), 0.2f);
        List<string> places = new List<string>();
        List<int> triggers = new List<int>();
        player.posCallback = p => places.Add(p.ToString());
        player.triCallback = (phase, c) => triggers.Add(phase);
        Step();
        player.MoveCommond(Vector2.right, Time.deltaTime);
        Step(2);

        Assert.Equal(new Vector3(0.1f, -0.1f, 0), player.transform.position);
        // The move callback still reports the requested direction (1, 0), not the slide.
        Assert.Equal("move (1.00, 0.00)", heard[heard.Count - 1]);
        Assert.Contains("(0.10, -0.10, 0.00)", places);
        // At least one trigger report with phase 0 must have reached triCallback from the rock.
        Assert.Contains(0, triggers);

        player.moveAble = false;
        player.MoveCommond(Vector2.left, Time.deltaTime);
        Step();
        Assert.Equal(new Vector3(0.1f, -0.1f, 0), player.transform.position);
        // With moveAble off, the left command neither moves the player nor reaches moveCallback,
        // so heard still holds only the two entries from the two right moves.
        Assert.Equal(2, heard.Count);

        // two frames' moves before one physics step both count
        player.moveAble = true;
        player.MoveCommond(Vector2.down, Time.deltaTime);
        player.MoveCommond(Vector2.down, Time.deltaTime);
        Step();
        // From y -0.1, two 0.1 moves down before a single step end at -0.3.
        Assert.Equal(new Vector3(0.1f, -0.3f, 0), player.transform.position);
    }

    static RectTransform Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the child's local values, so each part starts at local zero under
        // its parent.
        go.transform.SetParent(parent, false);
        return (RectTransform)go.transform;
    }

    [Fact]
    public void TheJoystickSteersThePlayerAndRecentresOnRelease()
    {
        GameObject pad = new GameObject("Joystick", typeof(RectTransform));
        pad.SetActive(false);
        RectTransform main = Child(pad.transform, "main");
        RectTransform touch = Child(main, "touch");
        Child(main, "range").sizeDelta = new Vector2(200, 200);
        MobileControl joy = pad.AddComponent<MobileControl>();
        joy.isFollowJoy = true;
        // The pad is assembled while inactive and activated only after its main, touch and range
        // children exist and isFollowJoy is set.
        pad.SetActive(true);

        joy.OnPointerDown(new PointerEventData { position = new Vector2(960, 540) });
        // A drag of 300 pixels to the right of the press; the range is 200 wide, so the knob is
        // clamped at 100.
        joy.OnDrag(new PointerEventData { position = new Vector2(1260, 540) });
        Step();

        Assert.Equal("ctrl (1.00, 0.00) 1", heard[heard.Count - 2]);
        Assert.Equal("move (1.00, 0.00)", heard[heard.Count - 1]);
        Assert.True(player.transform.position.x > 0);
        Assert.Equal(new Vector3(100, 0, 0), touch.localPosition);
        // With isFollowJoy the base follows the other 200 pixels: 200/1920 of a view 2·5·16/9
        // wide, about 1.85 world units.
        Assert.Equal(200 / 1920f * 2 * 5 * 16 / 9f, main.localPosition.x, 4);

        joy.OnPointerUp(new PointerEventData { position = new Vector2(1260, 540) });

        // On release the move callback fires before ctrl, the reverse of the drag order, both
        // report zero, and the knob and base return to local zero.
        Assert.Equal("ctrl (0.00, 0.00) 0", heard[heard.Count - 1]);
        Assert.Equal("move (0.00, 0.00)", heard[heard.Count - 2]);
        Assert.Equal(Vector3.zero, touch.localPosition);
        Assert.Equal(Vector3.zero, main.localPosition);

        // 40 degrees off up still moves the player along the stick.
        joy.OnPointerDown(new PointerEventData { position = new Vector2(960, 540) });
        // A 90-pixel drag at 40 degrees from straight up; the move callback is expected to report
        // it snapped to (0, 1).
        joy.OnDrag(new PointerEventData { position = new Vector2(960 + 90 * Mathf.Sin(40 * Mathf.Deg2Rad), 540 + 90 * Mathf.Cos(40 * Mathf.Deg2Rad)) });
        Step();

        Assert.Equal("move (0.00, 1.00)", heard[heard.Count - 1]);
        Assert.True(player.transform.position.y > 0);
    }

    [Fact]
    public void TheFourWayPadLightsTheArrowItMoves()
    {
        GameObject pad = new GameObject("Pad");
        pad.SetActive(false);
        MobileControl1 control = pad.AddComponent<MobileControl1>();
        control.gruops = new Image[4];
        for (int i = 0; i < 4; i++) control.gruops[i] = new GameObject("arrow" + i).AddComponent<Image>();
        // The four arrow images are assigned before activation.
        pad.SetActive(true);

        // A point far right of the centre (960, 540) and only 20 pixels above it picks the second
        // arrow, lit at alpha 1 while the others stay at 0.5, and moves the player along x only.
        control.OnDrag(new PointerEventData { position = new Vector2(1900, 560) });
        Step(2);

        Assert.True(player.transform.position.x > 0);
        Assert.Equal(0, player.transform.position.y);
        Assert.Equal(new[] { 0.5f, 1f, 0.5f, 0.5f }, System.Array.ConvertAll(control.gruops, g => g.color.a));

        control.OnPointerUp(new PointerEventData());
        // Release dims all four arrows back to 0.5.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, System.Array.ConvertAll(control.gruops, g => g.color.a));
    }

    [Fact]
    public void ARoleWalksNearPointsAndJumpsToFarOnes()
    {
        RoleControler role = new GameObject("Role").AddComponent<RoleControler>();
        List<int> dirs = new List<int>();
        int ends = 0;
        role.dirChange = d => dirs.Add(d);
        role.moveEnd = () => ends++;

        role.AddPath(new Vector3(1, 0, 0), 2, 6);
        Step();
        // One step covers 0.1 of the 1 unit, so the nine steps left fit well within the next 30,
        // after which moveEnd has fired once.
        Assert.Equal(0.1f, role.transform.position.x, 4);
        Step(30);
        Assert.Equal(new Vector3(1, 0, 0), role.transform.position);
        Assert.Equal(2, dirs[0]);
        Assert.Equal(1, ends);

        role.AddPath(new Vector3(9, 0, 0), 3, 6);
        // A point 8 units away is reached at once, with no step in between, and dirChange reports
        // the new direction 3.
        Assert.Equal(new Vector3(9, 0, 0), role.transform.position);
        Assert.Equal(3, dirs[dirs.Count - 1]);

        // a path that turns a corner keeps the corner
        role.AddPath(new Vector3(10, 0, 0), 2, 6);
        role.AddPath(new Vector3(11, 0, 0), 2, 6);
        role.AddPath(new Vector3(11, 1, 0), 1, 6);
        List<Vector3> walked = new List<Vector3>();
        for (int i = 0; i < 40; i++)
        {
            Step();
            walked.Add(role.transform.position);
        }
        // Three 1-unit legs at 0.1 a step need 30 of the 40 steps; the corner (11, 0, 0) must be
        // among the per-step positions, so the walk goes right then up rather than cutting across.
        Assert.Contains(new Vector3(11, 0, 0), walked);
        Assert.Equal(new Vector3(11, 1, 0), role.transform.position);
    }
}
