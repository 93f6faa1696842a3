/*
 * Plays a burst effect at its own position: one explosion object, then thirty shadow objects
 * spawned over three widening spreads. Every spawned object is kept in shadowEffects until Destroy
 * removes them all. SetPosition moves the spawn point onto the ground plane at y 0.1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadowEffectManager : MonoBehaviour
{
    [SerializeField]
    private GameObject shadowObjectPrefab;
    [SerializeField]
    private GameObject explosionPrefab;

    public List<GameObject> shadowEffects = new List<GameObject>();

    [ContextMenu("Do Play Method")]
    public void Play()
    {
        StartCoroutine(EffectCoroutine());
    }

    /// <summary>
    /// The list is cleared after destroying, but a coroutine that is still running keeps adding
    /// objects afterward.
    /// </summary>
    public void Destroy()
    {
        foreach(var e in shadowEffects)
        {
            GameObject.Destroy(e);
        }

        shadowEffects.Clear();
    }

    private void CreateShadow(float range)
    {
        Vector3 v = this.transform.position;
        // The x and z offsets are drawn separately, so shadows fall in a square of side 2 × range,
        // not in a circle.
        v.x += Random.Range(-range, range);
        v.z += Random.Range(-range, range);

        GameObject temp = GameObject.Instantiate(shadowObjectPrefab, new Vector3(v.x, 0.1f, v.z), Quaternion.identity);
        shadowEffects.Add(temp);
    }

    private void CreateExplosion()
    {
        Vector3 v = this.transform.position;
        GameObject temp = GameObject.Instantiate(explosionPrefab, new Vector3(v.x, 0.5f, v.z), Quaternion.Euler(new Vector3(270,0)));
        shadowEffects.Add(temp);

    }

    private IEnumerator EffectCoroutine()
    {
        CreateExplosion();

        // Ten shadows per spread, 0.02 s apart, so the whole burst takes at least 0.6 s.
        for (int i = 0; i < 10; i++)
        {
            CreateShadow(0.5f);
            yield return new WaitForSeconds(0.02f);
        }
        for (int i = 0; i < 10; i++)
        {
            CreateShadow(0.8f);
            yield return new WaitForSeconds(0.02f);
        }
        for (int i = 0; i < 10; i++)
        {
            CreateShadow(1.1f);
            yield return new WaitForSeconds(0.02f);
        }
    }

    public void SetPosition(Vector3 position)
    {
        var p = position;
        p.y = 0.1f;
        this.gameObject.transform.position = p;
    }
}
