public class MeshCurve
{
}
