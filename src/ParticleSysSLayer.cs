using UnityEngine;

public class ParticleSysSLayer : MonoBehaviour {

    string[] sortingLayerNames;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Gotit to workd s " + this.particleSystem.renderer.sortingLayerName);
        // Moves particles to the Foreground layer in front of default sprites.
        this.particleSystem.renderer.sortingLayerName = "Foreground";
        this.particleSystem.renderer.sortingOrder = 10;
        this.particleSystem.renderer.sortingLayerID = 10;
        Debug.Log("Gotit to workd s " + this.particleSystem.renderer.sortingLayerName);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
