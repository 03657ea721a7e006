using UnityEngine;

/// <summary>
/// Holds no state or behaviour, and its Start is empty.
/// </summary>
public class AvimationControlScript : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
    }
}
