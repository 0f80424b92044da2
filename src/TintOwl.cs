/*
 * On each enable draws one random colour per renderer group (wings, body, heart) and applies it to
 * every renderer in that group.
 */
using UnityEngine;
using System.Collections.Generic;

public class TintOwl : MonoBehaviour {
    public List<SpriteRenderer> wings;
    public List<SpriteRenderer> body;
    public List<SpriteRenderer> heart;
    private List<SpriteRenderer>[] sprites = new List<SpriteRenderer>[0];

    public void OnEnable() {
        // The array is rebuilt on every enable, so lists reassigned in the inspector are picked
        // up.
        sprites = new List<SpriteRenderer>[3];
        sprites[0] = wings;
        sprites[1] = body;
        sprites[2] = heart;
        foreach (List <SpriteRenderer> spr in sprites) {
            Color color = new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f));
            foreach (SpriteRenderer renderer in spr) {
                renderer.color = color;
            }
        }
    }
}
