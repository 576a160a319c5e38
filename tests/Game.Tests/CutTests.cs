/*
 * Sets up a skin and an object, each a MeshControler with one edge collider on its own layer, and
 * a blade with a trigger collider, a rigidbody and a CutControler that has a main and a GUI camera
 * at z -10. The tests place the blade through screen points, run physics steps and read the states
 * sent to cutStateCallback, formatted as skin count, object count and working flag, along with the
 * moved skin edge and the skin mesh vertices.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CutTests : GameTest
{
    CutControler blade;
    Transform skinEdge;
    Mesh skinMesh;
    readonly List<string> states = new List<string>();

    static Camera MakeCamera(string name, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(0, 0, z);
        return go.AddComponent<Camera>();
    }

    static Transform Edge(MeshControler owner, string layer, Vector2 pos)
    {
        GameObject go = new GameObject(layer);
        go.layer = LayerMask.NameToLayer(layer);
        go.transform.SetParent(owner.transform);
        go.transform.position = pos;
        go.AddComponent<CircleCollider2D>().radius = 0.1f;
        return go.transform;
    }

    public CutTests()
    {
        MeshControler skin = new GameObject("Skin").AddComponent<MeshControler>();
        MeshControler obj = new GameObject("Object").AddComponent<MeshControler>();
        // The square from -2 to 2 is built into a mesh that is handed out through the callback
        // when ApplyUpdate runs; skinMesh is only set then.
        new MeshData(new[] { new Vector2(-2, -2), new Vector2(2, -2), new Vector2(2, 2), new Vector2(-2, 2) }, 8, m => skinMesh = m).ApplyUpdate();
        skin.gameObject.AddComponent<MeshFilter>().mesh = skinMesh;
        skinEdge = Edge(skin, "Skin_Edge", new Vector2(1, 0));
        Edge(obj, "Object_Edge", new Vector2(3, 0));

        GameObject go = new GameObject("Blade");
        new GameObject("Obj").transform.SetParent(go.transform);
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<Rigidbody2D>();
        blade = go.AddComponent<CutControler>();
        blade.mainCamera = MakeCamera("Main Camera", -10);
        blade.uiCamera = MakeCamera("GuiCamera", -10);
        blade.InitCtrl(skin, obj);
        blade.cutStateCallback = s => states.Add(s.cutSkinCount + "/" + s.cutObjCount + "/" + s.isWorking);
    }

    /// <summary>The screen point whose blade position is world (x, 0), offset included.</summary>
    static Vector3 Screen(float x)
    {
        // Maps x by the Camera class's ortho rule: a view 2·5·16/9 world units wide spans 1920
        // pixels from the centre 960, so Screen(1) is about 960 + 108 + 40.
        return new Vector3(960 + x / (2 * 5 * 16 / 9f) * 1920 + 40, 540, 0);
    }

    [Fact]
    public void TheBladeCutsTheSkinEdgeItTouches()
    {
        blade.SetPos(Screen(1));
        Step(3);

        Assert.Equal(1 - 2 * 2 / 60f, skinEdge.position.x, 4);
        // One state per step, with the skin count rising from 0 while the touched skin edge ends
        // 4/60 left of x 1; skin vertex 1 pulls in from 2 while vertex 2 stays.
        Assert.Equal(new[] { "0/0/True", "1/0/True", "2/0/True" }, states);
        Assert.True(skinMesh.vertices[1].x < 2 - 1e-3f);
        Assert.Equal(2, skinMesh.vertices[2].x, 4);
        Assert.True(blade.transform.Find("Obj").gameObject.activeSelf);
    }

    [Fact]
    public void TheBladeCountsTheObjectEdgeItTouches()
    {
        blade.SetPos(Screen(3));
        Step(3);

        Assert.Equal(new[] { "0/0/True", "0/1/True", "0/2/True" }, states);
    }

    [Fact]
    public void DisablingSendsOneResetStateAndHideKeepsItOff()
    {
        blade.SetPos(Screen(1));
        Step(2);
        blade.SetEnbale(false);
        Assert.Equal("0/0/False", states[states.Count - 1]);
        // Disabling adds exactly one reset state, 0/0/False, after the two stepped ones.
        Assert.Equal(3, states.Count);

        blade.Hide();
        blade.SetPos(Screen(1));
        Step(3);

        // Once hidden, the blade is inactive, so the new position and three steps add no state
        // after the reset.
        Assert.Equal(4, states.Count);
        Assert.False(blade.gameObject.activeSelf);
    }
}
