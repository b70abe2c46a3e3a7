using UnityEngine;
using UnityEngine.SceneManagement;

public class back_script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Backbtn_Clicked()
    {
        // The scene is loaded by name, so it must be in the build's scene list.
        SceneManager.LoadScene("TitleScene");
    }

}
