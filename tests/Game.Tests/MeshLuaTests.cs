/*
 * Drives MeshData and MeshCurve from Lua after starting a game whose Main does nothing. The tests
 * check how vertices move and where they stop, that normals are unit length, and the curve's
 * endpoints and midpoint.
 */
using Xunit;

public class MeshLuaTests : GameTest
{
    public MeshLuaTests()
    {
        StartGame("function Main() end");
    }

    [Fact]
    public void MeshDataMovesAVertexInAndNeverOut()
    {
        // With 8 as the second argument the mesh has 9 vertices. The assertions require a 0.5 pull
        // to land inside the square and a push of 3 to stop at the edge, at y 1. The mesh fitted
        // with RecalculateVertrices(4, 2) lets a 1.5 move reach x 1.5.
        object[] r = Do(@"
            local square = {{x = -1, y = -1}, {x = 1, y = -1}, {x = 1, y = 1}, {x = -1, y = 1}}
            md = MeshData.New(square, 8, function(m) mesh = m end)
            md:ModifyVerticesRound(0, 0.5)
            md:ModifyVerticesRound(90, 3)
            md:ApplyUpdate()
            local v = mesh.vertices
            local fit = MeshData.New(square, 8, function(m) fitted = m end)
            fit:RecalculateVertrices(4, 2)
            fit:ModifyVerticesRound(0, 1.5)
            fit:ApplyUpdate()
            return v.Length, v[1].x, v[2].x, v[3].y, v[3].x, fitted.vertices[1].x");

        Assert.Equal(9.0, r[0]);
        Assert.Equal(0.5, (double)r[1], 4);
        Assert.Equal(1.0, (double)r[2], 4);
        Assert.Equal(1.0, (double)r[3], 4);
        Assert.Equal(0.0, (double)r[4], 4);
        Assert.Equal(1.5, (double)r[5], 4);
    }

    [Fact]
    public void NormalsAreUnitVectors()
    {
        // Four points give 12 triangle indices, and the first vertex maps to 4 faces. The face
        // normal's squared length must be 1, and the flat mesh's vertex normal lies along z, with
        // either sign accepted.
        object[] r = Do(@"
            md = MeshData.New({{x = -1, y = -1}, {x = 1, y = -1}, {x = 1, y = 1}, {x = -1, y = 1}}, 4, function(m) mesh = m end)
            md:ApplyUpdate()
            md:BuildNormalMapping(mesh, false)
            md:RecalculateNormals()
            local f, n = md.facenorms[0], mesh.normals[0]
            return md.tris.Length, md.mapping[0].faces.Count, f.x * f.x + f.y * f.y + f.z * f.z, n.z");

        Assert.Equal(new object[] { 12.0, 4.0 }, new[] { r[0], r[1] });
        Assert.Equal(1.0, (double)r[2], 4);
        Assert.Equal(1.0, System.Math.Abs((double)r[3]), 4);
    }

    [Fact]
    public void MeshCurveRunsFromEndToEnd()
    {
        // Get(0) and Get(1) return the two points. At 0.5 the x is halfway, 1, and the handles
        // lift y to 0.75. The last AddPoint argument, 10, becomes the last point's segment count.
        object[] r = Do(@"
            local c = MeshCurve.New()
            c:AddPoint({x = 0, y = 0}, {x = 0, y = 0}, {x = 0, y = 1}, 0)
            c:AddPoint({x = 2, y = 0}, {x = 0, y = 1}, {x = 0, y = 0}, 10)
            local a, b, m = c:Get(0), c:Get(1), c:Get(0.5)
            return a.x, b.x, m.x, m.y, c.last.segments");

        Assert.Equal(new object[] { 0.0, 2.0, 1.0, 0.75, 10.0 }, r);
    }
}
