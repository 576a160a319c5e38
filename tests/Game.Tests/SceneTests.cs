/*
 * Tests scene components directly on engine objects, without Lua: contact callbacks, height-based
 * sort order, rotation, afterimages, material lookup and grid raycasts. Circle builds a named
 * object with a circle collider at a position, optionally as a trigger.
 */
using System.Collections.Generic;
using EffectShadow;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    static GameObject Circle(string name, Vector2 pos, bool trigger = false)
    {
        GameObject go = new GameObject(name);
        go.transform.position = pos;
        go.AddComponent<CircleCollider2D>().isTrigger = trigger;
        return go;
    }

    [Fact]
    public void AnElementHearsTriggersAndCollisionsInPhases()
    {
        ElementControler element = Circle("Element", Vector2.zero).AddComponent<ElementControler>();
        element.id = 7;
        List<string> heard = new List<string>();
        element.triCallback = (phase, c) => heard.Add("tri" + phase + c.name);
        element.colCallback = (phase, c) => heard.Add("col" + phase + c.gameObject.name);
        // The sensor overlaps the element for two frames and is then moved away; the ball below
        // does the same. Each must report phases 0, 1 and 2 in that order, with the other object's
        // name.
        GameObject sensor = Circle("Sensor", new Vector2(0.5f, 0), true);
        sensor.AddComponent<Rigidbody2D>();
        Step(2);
        sensor.transform.position = new Vector3(5, 0, 0);
        Step();
        GameObject ball = Circle("Ball", new Vector2(0, 0.5f));
        ball.AddComponent<Rigidbody2D>();
        Step(2);
        ball.transform.position = new Vector3(0, 5, 0);
        Step();

        Assert.Equal(new[] { "tri0Sensor", "tri1Sensor", "tri2Sensor", "col0Ball", "col1Ball", "col2Ball" }, heard);
        Assert.Equal(7, element.id);
    }

    [Fact]
    public void RenderersAreSortedByHeight()
    {
        GameObject tree = new GameObject("Tree");
        tree.transform.position = new Vector3(3, 2.5f, 0);
        SpriteRenderer trunk = tree.AddComponent<SpriteRenderer>();
        SortControler sort = tree.AddComponent<SortControler>();
        sort.mode = SortControler.SortMode.Update;
        GameObject leaves = new GameObject("Leaves");
        leaves.transform.SetParent(tree.transform, false);
        SpriteRenderer top = leaves.AddComponent<SpriteRenderer>();
        top.sortingLayerName = "Top";
        top.sortingOrder = 42;
        sort.sortlayerName = "Top";
        sort.ignore = new Renderer[] { top };
        Step();
        // At y 2.5 the order is 9750, which is 10000 minus 100 per unit of height. The ignored
        // leaves keep their own order, 42.
        Assert.Equal(9750, trunk.sortingOrder);
        Assert.Equal(42, top.sortingOrder);

        tree.layer = LayerMask.NameToLayer("Obstacle");
        Step();
        // The same position gives a different order on the Obstacle layer: 9697 instead of 9750.
        Assert.Equal(10000 - 300 - 3, trunk.sortingOrder);
    }

    [Fact]
    public void AutoRotateTurnsAboutItsAxis()
    {
        AutoRotate spin = new GameObject("Spin").AddComponent<AutoRotate>();
        spin.axis = Vector3.forward;
        Step(60);

        Vector3 r = spin.transform.rotation * Vector3.right;
        // Sixty steps of 1/60 s make one second, after which the turn about z must be 10π degrees,
        // about 31.4.
        Assert.Equal(10 * Mathf.PI, Mathf.Atan2(r.y, r.x) * Mathf.Rad2Deg, 2);
    }

    [Fact]
    public void AfterimagesFollowAMovingSpriteAndFadeAway()
    {
        GameObject go = new GameObject("Hero");
        SpriteRenderer hero = go.AddComponent<SpriteRenderer>();
        hero.sortingOrder = 10;
        Sprite run1 = hero.sprite = new Sprite();
        go.AddComponent<Shadow2D>();
        List<GameObject> shadows = new List<GameObject>();
        List<int> destroyed = new List<int>();
        // Frames 1 to 9 move the hero 0.1 each, and frame 4 swaps in a new sprite. Shadows are
        // collected by name as they appear, and each disappearance is recorded with its frame, in
        // creation order.
        for (int frame = 1; frame <= 30; frame++)
        {
            if (frame <= 9) go.transform.position = new Vector3(frame * 0.1f, 0, 0);
            if (frame == 4) hero.sprite = new Sprite();
            Step();
            foreach (GameObject o in Engine.objects) if (o.name == "shadow" && !shadows.Contains(o)) shadows.Add(o);
            foreach (GameObject o in shadows) if (o == null && destroyed.Count < shadows.IndexOf(o) + 1) destroyed.Add(frame);
            if (frame != 4) continue;
            SpriteRenderer first = shadows[0].GetComponent<SpriteRenderer>();
            // On frame 4 the first afterimage's alpha has dropped by 2/18, and it sits one order
            // below the hero's 10.
            Assert.Equal(1 - 2 / 18f, first.color.a, 3);
            Assert.Equal(9, first.sortingOrder);
            // not real-time: the afterimage keeps the frame it was made with
            Assert.Same(run1, first.sprite);
        }
        // The first three afterimages vanish three frames apart.
        Assert.Equal(new[] { 21, 24, 27 }, destroyed);

        // deactivating the sprite removes its fading afterimages, and new ones start afresh
        go.transform.position = new Vector3(2, 0, 0);
        Step(3);
        go.SetActive(false);
        Step();
        Assert.DoesNotContain(Engine.objects, o => o.name == "shadow");
        go.SetActive(true);
        go.transform.position = new Vector3(3, 0, 0);
        Step(3);
        Assert.Equal(9, Engine.objects.Find(o => o.name == "shadow").GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void MaterialsAreFoundByName()
    {
        MaterialControler mats = new GameObject("Mats").AddComponent<MaterialControler>();
        mats.mats = new[] { new Material { name = "stone" }, new Material { name = "grass" } };

        Assert.Same(mats.mats[1], mats.GetMat("grass"));
        Assert.Null(mats.GetMat("water"));
    }

    [Fact]
    public void RaysStopBeforeObstaclesOnTheGrid()
    {
        GameObject rock = Circle("Rock", new Vector2(3, 0));
        rock.layer = LayerMask.NameToLayer("Obstacle");
        Circle("Bush", new Vector2(0, -2));
        int mask = LayerMask.GetMask("Obstacle");

        // Rays go down, right, up and left, in that order. The rock at x 3 stops the right ray at
        // x 2, one step short. The bush is not on the Obstacle layer, so the down ray runs its
        // full length of 5.
        Vector2[] ends = GameFunction.RayCast2DAuto(Vector2.zero, 5, mask);
        int[] lens = GameFunction.RayCast2DAuto_Len(Vector2.zero, 5, mask);

        Assert.Equal(new[] { new Vector2(0, -5), new Vector2(2, 0), new Vector2(0, 5), new Vector2(-5, 0) }, ends);
        Assert.Equal(new[] { 5, 2, 5, 5 }, lens);
    }
}
