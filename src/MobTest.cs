/*
 * Lines test runners up along x and, on the Jump button, makes them jump one after another, spaced
 * by their distance behind the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobTest : MonoBehaviour
{
    public List<TestRunning> mobParticles;
    private bool jumping = false;
    
    void Start()
    {
        float baseOffset = 0f;
        foreach (TestRunning mobParticle in mobParticles)
        {
            Vector3 position = mobParticle.transform.localPosition;
            position.x = baseOffset;
            mobParticle.transform.localPosition = position;
            
            // Each next runner sits 1.5 to 3 units further left, e.g. 0, -2.1, -4.4.
            baseOffset += Random.Range(-3, -1.5f);
        }
    }
    
    void Update()
    {
        if(Input.GetButtonDown("Jump") && !jumping)
        {
            StartCoroutine(RunJump());
        }
    }

    IEnumerator RunJump()
    {
        Debug.Log("JUMP");
        jumping = true;
        
        bool first = true;
        float baseOffset = 0;
        
        foreach (TestRunning item in mobParticles)
        {
            float x = item.transform.localPosition.x;
            if (first)
            {
                first = false;
                baseOffset = x;
            }
            else
            {
                // The waits add up: with runners at 0, -2 and -5, the second jumps after 0.08 s
                // and the third after a further 0.2 s. Positions are read at jump time.
                yield return new WaitForSeconds((baseOffset - x) / 25f);
            }
            
            item.jump = true;
        }

        yield return new WaitForSeconds(.5f);
        // Blocks a new jump until half a second after the last runner has jumped.
        jumping = false;
        Debug.Log("JUMP CLEARED");
    }
}
