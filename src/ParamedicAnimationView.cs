using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Spine;
using System;

/// <summary>
/// Walks a paramedic character between startPosition and endPostion with tweens while it plays a
/// run animation. MoveOut shows the container, faces the character, runs out and then loops stand.
/// MoveIn faces the other way, runs back and hides the container. Only one movement tween is kept
/// at a time, and a new move kills the old one.
/// </summary>
public class ParamedicAnimationView : MonoBehaviour 
{
    const float MOVEMENT_SPEED = 10;

    public SkeletonAnimation paramedicAnimation;
    public GameObject characterContainer;
    public GameObject startPosition;
    public GameObject endPostion;

    Tweener _currentTween;

    public void SetSkin(string skinId){
        // Null or empty ids are ignored, and ids that are not in the skeleton data leave the
        // current skin as it is.
        if(string.IsNullOrEmpty(skinId))
            return;

        var skin = paramedicAnimation.skeleton.Data.FindSkin(skinId);
        if(skin != null)
            paramedicAnimation.skeleton.SetSkin(skinId);

    }

    public void MoveOut(){
        // Initialize runs before the skeleton is touched, so FlipX and the animations apply to an
        // initialized skeleton.
        paramedicAnimation.Initialize(false);
        characterContainer.SetActive(true);
        paramedicAnimation.skeleton.FlipX = true;
        MoveTo(endPostion.transform.position, delegate {
            paramedicAnimation.state.SetAnimation(0, "stand", true);
        });
    }

    public void MoveIn(){
        paramedicAnimation.skeleton.FlipX = false;
        MoveTo(startPosition.transform.position, delegate {
            characterContainer.SetActive(false);
        });
    }

    void MoveTo(Vector3 endPosition, Action onCompletion){
        // Killing the running tween first stops two tweens from fighting over the container's
        // position.
        CancelMove();
        
        // Duration comes from the x distance only, with MOVEMENT_SPEED 10 and 0.2 passed to
        // AnimationUtils.GetDuration.
        var duration = AnimationUtils.GetDuration(characterContainer.transform.position.x, endPosition.x, MOVEMENT_SPEED, 0.2f);
        
        _currentTween = characterContainer.transform.DOMove(endPosition, duration).SetEase(Ease.Linear).OnComplete(delegate {
            // The handle is cleared before the callback, so a move started from onCompletion is
            // not cancelled by this tween.
            _currentTween = null;
            onCompletion();
        });
        
        // run starts at once and keeps looping until onCompletion sets another animation.
        paramedicAnimation.state.SetAnimation(0, "run", true);
    }

    void CancelMove(){
        if(_currentTween != null){
            _currentTween.Kill();
            _currentTween = null;
        }
    }    
}
