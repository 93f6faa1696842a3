// Stand-in for Unity's post-processing package: its GraphicsUtils.Destroy, which destroys an engine object.
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) { Object.Destroy(obj); }
    }
}
