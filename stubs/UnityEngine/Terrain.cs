// Stand-in for Unity's terrain API (Terrain, TerrainData, SplatPrototype, Tree): a heightmap and alphamaps that are kept and read back; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class SplatPrototype
    {
        public Texture2D texture { get; set; }
        public Vector2 tileSize { get; set; } = new Vector2(15, 15);
    }

    public class Tree : Component { }

    public class Terrain : Behaviour
    {
        /// <summary>The first enabled Terrain in the scene.</summary>
        public static Terrain activeTerrain { get { return Engine.All<Terrain>().FirstOrDefault(t => t.enabled); } }
        public TerrainData terrainData { get; set; }
    }

    public class TerrainData : Object
    {
        int _heightRes = 33;
        float[,] _heights = new float[33, 33];           // [y, x], 0..1
        int _alphaRes = 16;
        float[,,] _alphamaps = new float[16, 16, 0];     // [y, x, layer]
        SplatPrototype[] _splats = new SplatPrototype[0];

        public Vector3 size { get; set; } = new Vector3(1000, 600, 1000);

        public int heightmapResolution
        {
            get { return _heightRes; }
            set { _heightRes = Mathf.Max(2, value); _heights = new float[_heightRes, _heightRes]; }
        }
        public int heightmapWidth { get { return _heightRes; } }
        public int heightmapHeight { get { return _heightRes; } }

        public int alphamapResolution
        {
            get { return _alphaRes; }
            set { _alphaRes = Mathf.Max(1, value); Reallocate(); }
        }
        public int alphamapWidth { get { return _alphaRes; } }
        public int alphamapHeight { get { return _alphaRes; } }
        public int alphamapLayers { get { return _splats.Length; } }

        public SplatPrototype[] splatPrototypes
        {
            get { return (SplatPrototype[])_splats.Clone(); }
            set { _splats = value == null ? new SplatPrototype[0] : (SplatPrototype[])value.Clone(); Reallocate(); }
        }

        /// <summary>Height of sample (x, y) in world units (heightmap value times size.y).</summary>
        public float GetHeight(int x, int y)
        {
            x = Mathf.Clamp(x, 0, _heightRes - 1);
            y = Mathf.Clamp(y, 0, _heightRes - 1);
            return _heights[y, x] * size.y;
        }

        /// <summary>Heights are [y, x] in 0..1, written from sample (xBase, yBase).</summary>
        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            for (int y = 0; y < heights.GetLength(0); y++)
                for (int x = 0; x < heights.GetLength(1); x++)
                    _heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
        }

        /// <summary>Slope in degrees at normalized (x, y), from the neighbouring heights and the sample spacing.</summary>
        public float GetSteepness(float x, float y)
        {
            float gx = Mathf.Clamp01(x) * (_heightRes - 1), gy = Mathf.Clamp01(y) * (_heightRes - 1);
            int x0 = Mathf.Min((int)gx, _heightRes - 2), y0 = Mathf.Min((int)gy, _heightRes - 2);
            float tx = gx - x0, ty = gy - y0;
            float dx = 0f, dz = 0f;
            for (int j = 0; j < 2; j++)
                for (int i = 0; i < 2; i++)
                {
                    float w = (i == 0 ? 1 - tx : tx) * (j == 0 ? 1 - ty : ty);
                    Slope(x0 + i, y0 + j, out float sx, out float sz);
                    dx += w * sx; dz += w * sz;
                }
            return Mathf.Atan(Mathf.Sqrt(dx * dx + dz * dz)) * Mathf.Rad2Deg;
        }

        void Slope(int x, int y, out float sx, out float sz)
        {
            int xa = Mathf.Max(x - 1, 0), xb = Mathf.Min(x + 1, _heightRes - 1);
            int ya = Mathf.Max(y - 1, 0), yb = Mathf.Min(y + 1, _heightRes - 1);
            float spacingX = size.x / (_heightRes - 1), spacingZ = size.z / (_heightRes - 1);
            sx = (GetHeight(xb, y) - GetHeight(xa, y)) / ((xb - xa) * spacingX);
            sz = (GetHeight(x, yb) - GetHeight(x, ya)) / ((yb - ya) * spacingZ);
        }

        /// <summary>A copy of the weights [y, x, layer] of the given block.</summary>
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var map = new float[height, width, alphamapLayers];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    for (int k = 0; k < alphamapLayers; k++)
                        map[j, i, k] = _alphamaps[y + j, x + i, k];
            return map;
        }

        /// <summary>Stores the weights [y, x, layer] from sample (x, y).</summary>
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            int layers = Mathf.Min(map.GetLength(2), alphamapLayers);
            for (int j = 0; j < map.GetLength(0); j++)
                for (int i = 0; i < map.GetLength(1); i++)
                    for (int k = 0; k < layers; k++)
                        _alphamaps[y + j, x + i, k] = map[j, i, k];
        }

        // A new map keeps the weights that fit; new samples start fully on layer 0, as Unity's do.
        void Reallocate()
        {
            float[,,] old = _alphamaps;
            var map = new float[_alphaRes, _alphaRes, alphamapLayers];
            for (int j = 0; j < _alphaRes; j++)
                for (int i = 0; i < _alphaRes; i++)
                {
                    bool known = j < old.GetLength(0) && i < old.GetLength(1) && old.GetLength(2) > 0;
                    for (int k = 0; k < alphamapLayers; k++)
                        map[j, i, k] = known ? (k < old.GetLength(2) ? old[j, i, k] : 0f) : (k == 0 ? 1f : 0f);
                }
            _alphamaps = map;
        }
    }
}
