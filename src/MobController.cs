/*
 * Runs a group of chasing characters. Start places the members leftward with random gaps and gives
 * each a different shuffled skin. OnTouch makes them jump one after another, and when the front
 * member hits an obstacle it stumbles away while the rest close up. _canJump is false while a
 * jump, stumble or catch is running, and _canStumble blocks new stumbles during a stumble or
 * catch. _shouldStumble and _shouldCatch hold requests that arrive mid-action until the running
 * sequence finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DorteTro.Shared.Extensions;
using UnityEngine;

public class MobController : MonoBehaviour
{
    private const float STUMBLE_DURATION = 3.0f;

    public List<MobMember> members;

    private bool _shouldStumble;
    private bool _canJump = true;
    private bool _canStumble = true;
    private bool _shouldCatch;

    void Start()
    {
        InitializeMembers();
    }

    private void InitializeMembers()
    {
        // Ten skins, one removed per member, so no two members share a skin.
        var skins = new List<CharacterId>() 
        {
            CharacterId.Pam, 
            CharacterId.Parker, 
            CharacterId.Paul, 
            CharacterId.Pedro, 
            CharacterId.Petra, 
            CharacterId.Pina, 
            CharacterId.Polly, 
            CharacterId.Berta, 
            CharacterId.Brock, 
            CharacterId.Tim,
        };
        skins.Shuffle();
        var targetX = 0.0f;
        foreach (var member in members)
        {
            var position = member.transform.localPosition;
            position.x = targetX;
            member.transform.localPosition = position;
            member.onCollideWithObstacle += HandleOnCollideWithObstacle;
            // Each next member sits 1.5 to 3 units left of the previous one, e.g. x = 0, -2.1,
            // -4.6.
            targetX += UnityEngine.Random.Range(-3.0f, -1.5f);
            member.SetUpAnimation(new CharacterSkinData { 
                id = skins[0], 
                job = CharacterJobId.None 
            });
            skins.RemoveAt(0);
        }
    }

    public void CatchGangster()
    {
        // A catch during a jump or a stumble is deferred, and RunJump runs it once the last member
        // has jumped, or Stumble once the group has closed up.
        if (!_canJump)
        {
            _shouldCatch = true;
            return;
        }
        _canStumble = false;
        _shouldStumble = false;
        _canJump = false;
        RunCatch();       
    }

    private void RunCatch()
    {
        foreach (var member in members)
        {
            member.Catch();
        }
    }

    public void OnTouch()
    {
        if (!_canJump) { return; }
        StartCoroutine(RunJump());
    }

    IEnumerator RunJump()
    {
        Debug.Log("JUMP");
        Singleton.Get<AudioService>().PlayEffect(AudioId.Jump);

        _canJump = false;
        // Delays follow the gaps: the first member waits 0 s, and a member 2.5 units behind the
        // one before waits 2.5 / 10 = 0.25 s.
        var lastX = members[0].transform.localPosition.x;
        foreach (var member in members)
        {
            var x = member.transform.localPosition.x;
            yield return new WaitForSeconds(GetDelayForDistance(lastX - x));
            lastX = x;
            member.Jump();
        }

        yield return new WaitForSeconds(0.5f);

        // A deferred catch runs here and _canJump stays false, so no further jumps start.
        if (_shouldCatch)
        {
            RunCatch();
            yield break;
        }
        _canJump = true; 
        // A collision reported mid-jump turns into a stumble once the jump has finished.
        if (_shouldStumble)
        {
            Stumble();
        }
        Debug.Log("JUMP CLEARED");
    }

    void HandleOnCollideWithObstacle(MobMember member)
    {
        if (!_canStumble) { return; }
        // Only the front member's collision counts, and only while at least two members remain.
        if (members.Count < 2) { return; }
        if (member != members[0]) { return; }
        Debug.Log("COLLISION");
        members[0].AnimateCollision();
        // Stumble at once when no jump is running, otherwise defer it to the end of RunJump.
        if (_canJump)
        {
            Stumble();
            return;
        }
        _shouldStumble = true;
    }

    private void Stumble()
    {
        _canJump = false;
        _canStumble = false;
        _shouldStumble = false;

        var firstMember = members[0];
        firstMember.onCollideWithObstacle -= HandleOnCollideWithObstacle;
        // The handler is removed first so the leaving member reports no further collisions; -10 is
        // its scroll speed.
        firstMember.Stumble(-10);
        members.RemoveAt(0);
        // Each remaining member moves to the position of the one ahead of it, read before that
        // member moves, so the group closes the gap one step.
        var targetX = firstMember.transform.position.x;
        this.ExecuteDelayed(STUMBLE_DURATION, () =>
        {
            _canJump = true;
            _canStumble = true;
            foreach (var member in members)
            {
                member.MoveTo(targetX);
                targetX = member.transform.position.x;
            }
            // A catch asked for during the stumble runs once the group has closed up.
            if (_shouldCatch)
            {
                CatchGangster();
            }
        });
    }

    /// <summary>
    /// Ten units of gap give one second of delay.
    /// </summary>
    private float GetDelayForDistance(float distance)
    {
        return distance / 10;
    }
}
