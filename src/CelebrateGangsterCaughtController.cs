/*
 * Plays a full-screen celebration when a gangster is arrested: a character skeleton, restarted
 * tweens, a sliding prison backdrop and a sound effect. `Setup` must run before `Show`, because
 * `Show` animates the skeleton that `Setup` creates. `Show` stores the close callback and opens a
 * single input window. Either a touch or a 10-second timer passes through `HandleTouch`, which
 * invokes the callback at most once per `Show`. `HandleTouch` does not fade anything out; the
 * visuals stay until `Hide` is called, and `Hide` reports back through its own callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class CelebrateGangsterCaughtController : MonoBehaviour
{
    public FadeableCanvasGroup content;

    public List<DOTweenAnimation> showAnimations;
    
    public CharacterSpineSkeletonController spineAnimationData;

    public GameObject prisonBackground;
    public GameObject prisonForeground;
    
    /// <summary>
    /// Callback stored by `Show` and cleared after it runs, so a later touch or the timer cannot
    /// invoke it a second time.
    /// </summary>
    private Action _closeAction;
    /// <summary>
    /// Set true by `Show`. Set false by the first `HandleTouch`, so only that first touch or timer
    /// tick reaches the close callback.
    /// </summary>
    private bool _acceptingInput;

    private SkeletonGraphic _skeletonGraphic;
    
    public void Setup(GangsterData data)
    {
        // Builds the UI skeleton for the character's atlas, then applies the character's skin. It
        // resets to the setup pose and applies the animation state, so the first frame shows the
        // posed character before `Show` starts an animation.
        _skeletonGraphic = spineAnimationData.SetSkeletonUI(data.characterId.GetAtlasTypeId());
        _skeletonGraphic.Initialize(true);
        _skeletonGraphic.Skeleton.SetCharacterSkin(data.characterId);
        _skeletonGraphic.Skeleton.SetToSetupPose();

        _skeletonGraphic.AnimationState.Apply(_skeletonGraphic.Skeleton);
    }
    
    public void Show(Action onClose)
    {
        Debug.Log("[CelebrateGangsterCaughtController] Show");
        
        _closeAction = onClose;
        
        // Alpha is forced to 0 before activation, so the fade-in always starts from fully
        // transparent even if the group was visible before.
        content.SetAlpha(0f);
        content.gameObject.SetActive(true);

        content.FadeIn(() => { });
        
        foreach (var a in showAnimations)
        {
            a.DORestart();
        }

        _skeletonGraphic.AnimationState.SetAnimation(0, "stand", true);

        // `From()` makes each piece travel from the offset position back to where it is placed.
        // The background rises from one `Screen.height` below, and the foreground drops from one
        // above. Both take 0.5 s and start only after a 2 s delay.
        prisonBackground.transform.DOMoveY(content.transform.position.y - Screen.height, 0.5f)
            .From()
            .SetEase(Ease.InCubic)
            .SetDelay(2f);
        
        prisonForeground.transform.DOMoveY(content.transform.position.y + Screen.height, 0.5f)
            .From()
            .SetEase(Ease.InCubic)
            .SetDelay(2f);
        
        _acceptingInput = true;
        
        AudioService.instance.PlayEffect(AudioId.UIMostWantedArrestPopup);
        
        // Automatic close after 10 seconds. If the player already touched, the `_acceptingInput`
        // guard turns this call into a no-op.
        this.ExecuteDelayed(10f, () => HandleTouch());
    }

    public void Hide(Action onHidden)
    {
        content.FadeOut(() =>
        {
            content.gameObject.SetActive(false);
            onHidden();
        });
    }

    public void HandleTouch()
    {
        UnityEngine.Debug.LogFormat("[CelebrateGangsterCaughtController] Close _acceptingInput={0}", _acceptingInput);
        if (!_acceptingInput)
        {
            return;
        }

        _acceptingInput = false;

        // Coroutines on this component are stopped once the popup begins closing.
        StopAllCoroutines();
        
        if (_closeAction != null)
        {
            _closeAction();
            _closeAction = null;
        }
    }
}
