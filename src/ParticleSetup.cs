/*
 * Sets the particle renderer's sorting layer and order on load so it draws in place among sprites.
 */
using UnityEngine;

public class ParticleSetup : MonoBehaviour {
    public string sortingLayerName = "Player";
    public int sortingOrder = 2;
	void Awake()
    {
        particleSystem.renderer.sortingLayerName = sortingLayerName;
        particleSystem.renderer.sortingOrder = sortingOrder;
    }
}
