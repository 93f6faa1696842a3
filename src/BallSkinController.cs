/*
 * Builds and caches one material per ball skin and looks up skin thumbnail names. A static table
 * maps each skin number from 1 to 10 to a texture name and a thumbnail name. Awake creates a
 * material for every skin from BALL_SKIN_NO_FIRST to BALL_SKIN_NO_LAST, inclusive, and stores it
 * by number; GetMaterial hands out those cached instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallSkinController : MonoBehaviour
{
    [SerializeField]
    private BallSpawner ballSpawner;
    [SerializeField]
    private TargetColorController targetColorController;

    private struct BallVisual
    {
        public int no;
        public string textureName;
        public string thumbnailName;
    }
    
    /// <summary>
    /// Filled once by the static constructor; any skin number outside 1 to 10 throws
    /// KeyNotFoundException wherever it is looked up.
    /// </summary>
    private static readonly Dictionary<int, BallVisual> BallVisuals;
    [SerializeField]
    Dictionary<int, Material> materials = new Dictionary<int, Material>();

    static BallSkinController()
    {
        Dictionary<int, BallVisual> data = new Dictionary<int, BallVisual>();
        data.Add(1, new BallVisual() { no = 1, textureName = "none", thumbnailName = "Ball1" });
        data.Add(2, new BallVisual() { no = 2, textureName = "none" , thumbnailName = "Ball2"});
        data.Add(3, new BallVisual() { no = 3, textureName = "none" , thumbnailName = "Ball3"});
        data.Add(4, new BallVisual() { no = 4, textureName = "none" , thumbnailName = "Ball4"});
        data.Add(5, new BallVisual() { no = 5, textureName = "none" , thumbnailName = "Ball5"});
        data.Add(6, new BallVisual() { no = 6, textureName = "none" , thumbnailName = "Ball6"});
        data.Add(7, new BallVisual() { no = 7, textureName = "none" , thumbnailName = "Ball7"});
        data.Add(8, new BallVisual() { no = 8, textureName = "none" , thumbnailName = "Ball8"});
        data.Add(9, new BallVisual() { no = 9, textureName = "none" , thumbnailName = "Ball9"});
        data.Add(10, new BallVisual() { no = 10, textureName = "none" , thumbnailName = "Ball10"});
        BallVisuals = data;
    }

    private void Awake()
    {
        ballSpawner = SingletonMonoBehaviour<GameContext>.Instance.ballSpawner;

        for (int i = GameConstants.BALL_SKIN_NO_FIRST; i <= GameConstants.BALL_SKIN_NO_LAST; i++)
        {
            int ballSkinNo = i;
            string textureName = BallVisuals[ballSkinNo].textureName;
            Material material = CreateMaterial(ballSkinNo, textureName);
            materials.Add(ballSkinNo, material);
        }
    }


    public Material CreateMaterial(int ballSkinNo, string textureName)
    {
        Material material = null;
        // "none" means a ready-made asset: skin 3 loads the Resources path Materials/Ball/Ball3.
        // Any other name clones the Ball99 base material and sets its main texture from
        // Textures/Ball/ plus that name.
        if (textureName == "none")
        {
            // The as cast yields null, not an exception, when the asset is missing or is not a
            // Material.
            material = Resources.Load("Materials/Ball/Ball" + ballSkinNo.ToString(), typeof(Material)) as Material;
        }
        else
        {
            Material matBase = Resources.Load("Materials/Ball/Ball99", typeof(Material)) as Material;
            material = new Material(matBase);
            Texture tex = (Texture)Resources.Load("Textures/Ball/" + textureName);
            material.mainTexture = tex;
        }
        return material;
    }

    /// <summary>
    /// Returns the cached material itself, so any change a caller makes shows on every object using
    /// it; the material is left opaque black.
    /// </summary>
    public Material GetMaterial(int ballSkinNo)
    {
        materials[ballSkinNo].color = new Color(1, 0, 0, 1);
        materials[ballSkinNo].color = new Color(0, 0, 0, 1);
        return materials[ballSkinNo];
    }

    [ContextMenu("Do Debug ChangeBall")]
    public void DebugChangeBall()
    {
    }


    public string GetThumbnailName(int ballNo)
    {
        return BallVisuals[ballNo].thumbnailName;
    }
}
