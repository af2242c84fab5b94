using UnityEngine;

public class ParticleSysSLayer : MonoBehaviour {

    string[] sortingLayerNames;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Gotit to workd s " + this.particleSystem.renderer.sortingLayerName);
        this.particleSystem.renderer.sortingLayerID = 10;
        // Moves particles to the Foreground layer in front of default sprites; the name is set last
        // so it decides the layer.
        this.particleSystem.renderer.sortingLayerName = "Foreground";
        this.particleSystem.renderer.sortingOrder = 10;
        Debug.Log("Gotit to workd s " + this.particleSystem.renderer.sortingLayerName);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
