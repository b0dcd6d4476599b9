/*
 * Character that shows its sprite only while it has a line for the player's current
 * accomplishment, and types that line into a dialog box when the player touches it. Update polls
 * ShovelKid.Accomplishment each frame through GetText. The trigger calls ChangeText, which starts
 * the typing coroutine unless the shared isSpeaking flag shows one is already running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Friend : MonoBehaviour
{
    public Text dialogTextField;
    private bool isSpeaking = false;
    public GameObject textFieldGO;
    public SpriteRenderer artSpriteRender;

    public string wordsNOTHING = string.Empty;
    public string wordsBROKEGROUND = string.Empty;
    public string wordsGOTDOWNABIT = string.Empty;
    public string wordsSAWHELL = string.Empty;
    public string wordsHALFWAYTOCHINA = string.Empty;
    public string wordsMADEITTOCHINA = string.Empty;
    public float pitchVal = 1.0f;

    private float animatedTextTime = 0.05f;

    private void Start()
    {
        textFieldGO.SetActive(false);
    }

    private void Update()
    {
        string str = GetText(ShovelKid.Accomplishment);
        // A null or empty line hides the sprite, so the friend disappears for accomplishments it
        // has no words for.
        bool hasText = str != null && str.Length > 0;
        artSpriteRender.enabled = hasText;
    }

    private string GetText(AccomplishmentEnum accompEnum)
    {
        switch(accompEnum)
        {
            case AccomplishmentEnum.NOTHING:
                return wordsNOTHING;

            case AccomplishmentEnum.BROKEGROUND:
                return wordsBROKEGROUND;

            case AccomplishmentEnum.GOTDOWNABIT:
                return wordsGOTDOWNABIT;

            case AccomplishmentEnum.SAWHELL:
                return wordsSAWHELL;

            case AccomplishmentEnum.HALFWAYTOCHINA:
                return wordsHALFWAYTOCHINA;

            case AccomplishmentEnum.MADEITTOCHINA:
                return wordsMADEITTOCHINA;

            // Unlisted enum values fall back to empty, which Update treats as nothing to say.
            default:
                return string.Empty;
        }
    }

    private void ChangeText()
    {
        if(isSpeaking || dialogTextField == null)
        {
            return;
        }
        StartCoroutine(AnimateText_Routine(this.dialogTextField, GetText(ShovelKid.Accomplishment)));
    }

    /// <summary>
    /// Makes text appear like typer animation.
    /// </summary>
    /// <param name="animatedText">Animated text.</param>
    /// <param name="str">Strings.</param>
    private IEnumerator AnimateText_Routine(Text animatedText, string str)
    {
        isSpeaking = true;
        animatedText.text = string.Empty;
        // Each pass moves one character from str to the text field and plays the chatter sound, so
        // a five-character line takes five clicks and about 0.25 real seconds at 0.05 s each.
        while(str.Length > 0)
        {
            textFieldGO.SetActive(true);
            animatedText.text += str[0];
            str = str.Remove(0, 1);
            MasterAudio.PlaySound("SFX_Chatter", pitch: pitchVal);
            yield return new WaitForSecondsRealtime(animatedTextTime);
        }

        // Realtime waits keep the typing and the 10-second hold independent of Time.timeScale.
        yield return new WaitForSecondsRealtime(10);
        textFieldGO.SetActive(false);
        isSpeaking = false;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.CompareTag("Player"))
        {
            ChangeText();
        }
    }

}
