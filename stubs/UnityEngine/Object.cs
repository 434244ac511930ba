// Stand-in for the Unity engine's asset objects: only the members that this project calls.

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }
}
