/*
 * Spawns coin-pickup effects at this object's x and z, half a unit up, and keeps every spawned
 * effect in coinEffects until Destroy removes them all at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinEffectPlayer : MonoBehaviour {
    [SerializeField] private GameObject coinGetEffectPrefab;

    public List<GameObject> coinEffects = new List<GameObject>();

    [ContextMenu("Do Play Method")]
    public void Play()
    {
        StartCoroutine(EffectCoroutine());
    }

    /// <summary>
    /// Destroys every tracked effect, then empties the list so a later call does not touch them
    /// again.
    /// </summary>
    public void Destroy() {
        foreach(var eh in coinEffects) {
            GameObject.Destroy(eh);
        }
        coinEffects.Clear();
    }

    private void CreateCoinGetEffect() {
        var tPos = transform.position;
        // The effect is rotated 270 degrees about x and has no parent, so it stays where it was
        // created if this object moves later.
        var effectHandle = Instantiate(coinGetEffectPrefab,
            new Vector3(tPos.x, 0.5f, tPos.z),
            Quaternion.Euler(new Vector3(270, 0)));

        coinEffects.Add(effectHandle);
    }

    private IEnumerator EffectCoroutine() {
        CreateCoinGetEffect();
        // The wait runs after the effect is created and nothing follows it, so each Play spawns
        // exactly one effect.
        yield return new WaitForSeconds(2.0f);
    }

    public void SetPosition(Vector3 position) {
        gameObject.transform.position = position;
    }
}
