// Stand-in for UnityEngine.U2D: SpriteAtlas (the atlas art is absent; GetSprite hands out a blank sprite named after the asked name).
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>Like Unity, each call gives a new copy, named "name(Clone)"; it has no texture.</summary>
        public Sprite GetSprite(string name)
        {
            if (name == null) return null;
            return new Sprite { name = name + "(Clone)" };
        }
    }
}
