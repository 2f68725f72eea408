using UnityEngine;


public class ChengJiu_Effect_Destroy : MonoBehaviour
{
    public float time = 0.5f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, but the first call already removes the object `time` seconds
        // later.
        GameObject.Destroy(gameObject, time);
    }
}
