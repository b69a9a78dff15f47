using UnityEngine;

public class WaterTap : MonoBehaviour {
    public GameObject waterJet;

    public void WaterJetState() {
        // Each call flips the jet between shown and hidden.
        waterJet.SetActive(!waterJet.activeSelf);
    }
}
