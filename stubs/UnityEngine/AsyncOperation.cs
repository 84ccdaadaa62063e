// Stand-in for UnityEngine.AsyncOperation, as a scene load returns it.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }
    }
}
