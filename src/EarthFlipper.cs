/*
 * Toggles ShovelKid.IsFlipped when the player reaches the middle region, at most once per visit to
 * either side; region triggers report entries through the three public methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class EarthFlipper : MonoBehaviour
{
    private bool onChinaSide = false;
    private bool onUSASide = true;

    public void EnterMiddle(Vector2 pos)
    {
        // Clearing both flags makes further middle entries do nothing until EnteringUSA or
        // EnteringChina sets one again.
        if(onUSASide || onChinaSide)
        {
            onUSASide = false;
            onChinaSide = false;
            ShovelKid.IsFlipped = !ShovelKid.IsFlipped;
        }
    }

    public void EnteringUSA(Vector2 pos)
    {
        onUSASide = true;
    }

    public void EnteringChina(Vector2 pos)
    {
        onChinaSide = true;
    }

    private IEnumerator WorldFlip(Vector3 pos)
    {
        Time.timeScale = 0.1f;
        int degreesToTurn = 180;
        while(degreesToTurn > 0)
        {
            this.transform.RotateAround(pos, Vector3.forward, 1);
            degreesToTurn--;
            yield return new WaitForSecondsRealtime(0.0001f);
        }
        Time.timeScale = 1f;
    }
}
