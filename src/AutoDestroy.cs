using UnityEngine;


public class AutoDestroy : MonoBehaviour
{
    public float DestroyTime = 2.0f;

    void Start()
    {
        // Counted in seconds from the first frame this object is active.
        Destroy(this.gameObject, DestroyTime);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
