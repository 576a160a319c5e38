public class MeshData
{
}
