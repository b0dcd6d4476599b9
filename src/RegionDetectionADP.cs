/*
 * Forwards each Player entry into this trigger to the parent EarthFlipper, choosing the call by
 * myRegion: USA and CHINA mark a side, and HELL marks the middle.
 */
using UnityEngine;

public class RegionDetectionADP : MonoBehaviour
{
    public RegionADPEnum myRegion;
    private EarthFlipper earthFlipper;

    private void Start()
    {
        // Looked up once in Start, so this object must sit under an EarthFlipper for the trigger
        // calls to reach it.
        earthFlipper = GetComponentInParent<EarthFlipper>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            switch (myRegion)
            {
                case RegionADPEnum.USA:
                    earthFlipper.EnteringUSA(coll.gameObject.transform.position);
                    break;

                case RegionADPEnum.CHINA:
                    earthFlipper.EnteringChina(coll.gameObject.transform.position);
                    break;

                case RegionADPEnum.HELL:
                    earthFlipper.EnterMiddle(coll.gameObject.transform.position);
                    break;
            }
        }
    }


}
