/*
 * Trigger zone: when the Player enters with value SAWHELL, it starts the SFX_HellLoop sound and
 * sets ShovelKid.HasRocketPack, and when the Player leaves, every instance of that sound stops.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Accomplishment : MonoBehaviour
{
    public AccomplishmentEnum value;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (value == AccomplishmentEnum.SAWHELL && coll.CompareTag("Player"))
        {
            MasterAudio.PlaySound("SFX_HellLoop");
            ShovelKid.HasRocketPack = true;
        }

        if (value == AccomplishmentEnum.MADEITTOCHINA && coll.CompareTag("Player"))
        {
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (value == AccomplishmentEnum.SAWHELL && coll.CompareTag("Player"))
        {
            MasterAudio.StopAllOfSound("SFX_HellLoop");
        }
    }
}
