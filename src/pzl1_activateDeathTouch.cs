using UnityEngine;

public class pzl1_activateDeathTouch : MonoBehaviour
{

    public GameObject deathTouch;
    UpPlatform up;
    // Use this for initialization
    void Start()
    {
        up = GetComponent<UpPlatform>();
    }

    // Update is called once per frame
    void Update()
    {
        // The death object is active only while the platform is at its top.
        if (up.reachedTop) { 
            deathTouch.SetActive(true);
        }
        else { deathTouch.SetActive(false); }
    }
}
