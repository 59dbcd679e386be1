// Stand-in for DOTween Pro's animation component: ABSAnimationComponent and DOTweenAnimation (no authored tween data; DOPlay/DOPause play/pause the tweens aimed at its GameObject).
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public abstract void DOPlay();
        public abstract void DOPause();
    }
}

namespace DG.Tweening
{
    /// <summary>The authored tween of the editor component is absent, so only the tweens targeting its GameObject are affected.</summary>
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public override void DOPlay() => TweenManager.SetPlaying(gameObject, true);
        public override void DOPause() => TweenManager.SetPlaying(gameObject, false);
    }
}
