/*
 * Reveals marker objects as this object passes through tagged trigger zones. Entering and leaving
 * the patch1 and patch2 zones each activate a different patch object. Entering patch3 activates
 * the last patch and, one second later, flags the HUD script's end position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class showpatches : MonoBehaviour
{
    public GameObject patch;
    public GameObject patch2;
    public GameObject patch3;
    public GameObject patch4;
    public GameObject patch5;
    private GameObject hudCameraObj;
    private HudCameraScript hudScript;
    private int Platform;
    // Use this for initialization
    void Start()
    {
        Platform = (int)Application.platform;
        // Start must run before any patch3 entry, because the delayed routine writes through
        // hudScript.
        hudCameraObj = GameObject.Find("Hud Camera");
        hudScript = (HudCameraScript)hudCameraObj.GetComponent(typeof(HudCameraScript));
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.tag == "patch1")
        {
            patch.SetActive(true);
        }
        if (other.gameObject.tag == "patch2")
        {
            patch3.SetActive(true);
        }  
        if (other.gameObject.tag == "patch3")
        {
            patch5.SetActive(true);
            // The routine is started by its string name, which also lets it be stopped by that
            // name.
            StartCoroutine("levelenddley");

        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "patch1")
        {
            // Leaving patch1 shows patch2, so patch and patch2 together mark entry and exit of the
            // first zone.
            patch2.SetActive(true);
        }
        if (other.gameObject.tag == "patch2")
        {
            patch4.SetActive(true);
        }
        
    }
    /// <summary>
    /// Waits one second of scaled game time, then sets endPosition on the HUD script.
    /// </summary>
    IEnumerator levelenddley()
    {
        yield return new WaitForSeconds(1.0f);
        hudScript.endPosition = true;
        StopCoroutine("levelenddley");
    }
}
