using UnityEngine;


public class BasicBullet : MonoBehaviour
{
    /// <summary>
    /// Pushes along world +Z, since AddForce uses world space.
    /// </summary>
    Vector3 Vec = new Vector3(0.0f, 0.0f, 50.0e-6f);
    // Start is called before the first frame update
    void Start()
    {
        // Applied once, using the default ForceMode.Force.
        GetComponent<Rigidbody>().AddForce(this.Vec);
    }

    void OnCollisionEnter(Collision col)
    {
        // Bullets hitting each other are ignored; any other hit removes the bullet.
        if (col.gameObject.tag != "Bullet")
        {
            VibemanState.Write_Messeage("9");
            Destroy(this.gameObject);

        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
