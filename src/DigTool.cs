using UnityEngine;
using UnityEngine.Tilemaps;
using DarkTonic.MasterAudio;

/// <summary>
/// Shovel hit that clears the ground tile it touches and removes itself once it travels farther
/// than distanceTilDestroy from where it started.
/// </summary>
public class DigTool : MonoBehaviour
{
    public Vector3 originPos;
    public bool spawned = false;
    public float rate = 2f;
    public float distanceTilDestroy = 2f;

    private void Start()
    {
        originPos = this.transform.position;
    }

    private void Update()
    {
        // Until spawned is set, the tool neither checks distance nor destroys itself.
        if (!spawned)
        {
            return;
        }
        DistanceTest();
    }

    /// <summary>
    /// Called within Update.
    /// </summary>
    private void DistanceTest()
    {
        float dist = Vector3.Distance(this.transform.position, originPos);
        if(dist > distanceTilDestroy)
        {
            destroyme();
        }
    }

    private void destroyme()
    {
        DestroyObject(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        TilemapCollider2D tilemapCollider = coll.gameObject.GetComponent<TilemapCollider2D>();
        if(tilemapCollider != null)
        {
            Tilemap tilemap = tilemapCollider.GetComponent<Tilemap>();
            if(tilemap != null)
            {
                // Nudges the sample point 0.1 units along the aim (down the tool's up axis), so a position
                // exactly on a cell border resolves into the cell ahead.
                Vector3Int posToDig = tilemap.WorldToCell(this.transform.position - this.transform.up.normalized * 0.1f);
                Debug.Log("pPos:" + posToDig.ToString());
                // Clearing an already empty cell still plays the dig sound.
                tilemap.SetTile(posToDig, null);
                MasterAudio.PlaySound("SFX_SHovel");
            }
        }
    }


}
