// Stand-in for the Unity engine's UI, scene and tile map modules: only what src/ and the start use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Set by the start: builds the named scene, as scene files would.</summary>
        public static Action<string> sceneBuilder;

        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            sceneBuilder(sceneName);
        }
    }
}

namespace UnityEngine.Tilemaps
{
    /// <summary>A blank placeholder for a tile's art.</summary>
    public class TileBase { }

    /// <summary>Unit cells, each holding a tile or none.</summary>
    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new();

        public Vector3Int WorldToCell(Vector3 position) =>
            new Vector3Int((int)MathF.Floor(position.x), (int)MathF.Floor(position.y), 0);

        public TileBase GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
                tiles.Remove(position);
            else
                tiles[position] = tile;
        }
    }

    /// <summary>Covers the filled cells of the tile map on its object.</summary>
    public class TilemapCollider2D : Collider2D
    {
        internal override bool Touches(Collider2D other)
        {
            var map = GetComponent<Tilemap>();
            Vector3 p = other.transform.position;
            for (int x = (int)MathF.Floor(p.x - other.size.x / 2); x < p.x + other.size.x / 2; x++)
                for (int y = (int)MathF.Floor(p.y - other.size.y / 2); y < p.y + other.size.y / 2; y++)
                    if (map.GetTile(new Vector3Int(x, y, 0)) != null)
                        return true;
            return false;
        }
    }
}
