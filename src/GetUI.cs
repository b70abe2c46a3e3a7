using UnityEngine;

public class GetUI : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // The object must be named exactly "Shooter" and carry a BeamParam, otherwise this throws.
        BeamParam param = GameObject.Find("Shooter").GetComponent<BeamParam>();


        // A Unity Color allows components above 1.
        param.BeamColor.r = 1.1f;
        param.BeamColor.g = 0.1f;
        param.BeamColor.b = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
